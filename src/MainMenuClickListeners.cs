/*
 * Runs the main menu. Start sets up a native exit dialog on Android, wires the three buttons and
 * starts the menu music. It then shows at most one ad, using PlayerPrefs keys that persist between
 * launches. Update opens the exit dialog when Escape, which is the Android back key, is released.
 * Each button pairs a touch-down handler, which only plays the click sound, with a touch-up
 * handler that does the action.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;


public class MainMenuClickListeners : MonoBehaviour {
	
	public GameObject Play,RateUs,MoreApps;
	AudioScript mAudioScript;
	/// <summary>
	/// Handle to the native exit dialog class. It is assigned only on Android, in Start.
	/// </summary>
	private AndroidJavaClass exitClass;
	private AndroidJavaObject exitClassObject;

	private float rotationsPerMinute = 10.0f; 
	
	void Start () {
		AdMob.StartAdMob ();
		// Android Back Key Exit Alertbox
		if (Application.platform == RuntimePlatform.Android) {
			exitClass = new AndroidJavaClass ("com.unity.exitdialog.MainActivity");
			// Gets the dialog object from the static "instance" call and builds the dialog once
			// here, so Update only has to show it.
			exitClassObject = exitClass.CallStatic<AndroidJavaObject> ("instance");
			exitClassObject.Call ("CreateExitDialog");
		}	

		Play.GetComponent<DialogButton>().TouchDown_Click_Event += PlayClickListener;
		Play.GetComponent<DialogButton>().TouchUp_Click_Event += PlayUpClickListener;
		
		RateUs.GetComponent<DialogButton>().TouchDown_Click_Event += RateUsClickListener;
		RateUs.GetComponent<DialogButton>().TouchUp_Click_Event += RateUsUpClickListener;
		
		MoreApps.GetComponent<DialogButton>().TouchDown_Click_Event += MoreClickListener;
		MoreApps.GetComponent<DialogButton>().TouchUp_Click_Event += MoreUpClickListener;

		// Needs a GameObject named "Main Camera" that carries an AudioScript, because every
		// button-down handler plays its sound through it.
		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
		mAudioScript.playMusic(-1);

		// Show Start App Splash
		if(PlayerPrefs.GetInt("SplashAd") == 0){
			PlayerPrefs.SetInt("SplashAd",1);
			GameObject.Find("StartAppCaller").GetComponent<StartAppShowScript>().ShowSplash();
		}
		// Show Ads
		if(PlayerPrefs.GetInt("AlterAd") == 1){
			PlayerPrefs.SetInt("AlterAd",2);
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			StartCoroutine (ShowAdWhenReady ());
		}
		else if(PlayerPrefs.GetInt("AlterAd") == 2){
			PlayerPrefs.SetInt("AlterAd",1);
			GameObject.Find("StartAppCaller").GetComponent<StartAppShowScript>().ShowStartAppInterstitial();
		}
		if(PlayerPrefs.GetInt("AlterAd") == 0)
			PlayerPrefs.SetInt("AlterAd",1);
	}
	/// <summary>
	/// Polls once per frame until an ad is ready. It keeps waiting as long as this object lives.
	/// </summary>
	IEnumerator ShowAdWhenReady() {
		while (!Advertisement.isReady())
			yield return null;
			
		Advertisement.Show();
	}
	void RateUsClickListener(GameObject sender){
		mAudioScript.playButtonClickSound();
	}
	void RateUsUpClickListener(GameObject sender){
		// Opens the game's store page in the external browser or store app.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.wild.dinosaur.simulator");
	}
	void MoreClickListener(GameObject sender){
		mAudioScript.playButtonClickSound();
	}
	void MoreUpClickListener(GameObject sender){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio&hl=en");
	}
	void PlayClickListener(GameObject sender){
		mAudioScript.playButtonClickSound();
	}
	void PlayUpClickListener(GameObject sender){
		Application.LoadLevel("DinoSelection");
	}
	
	void Update () {
		// exitClassObject is only assigned on Android in Start, so it is called only once that setup
		// has run.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (Application.platform == RuntimePlatform.Android) {
				exitClassObject.Call ("ShowExitDialog");
			} else if (exitClassObject != null) {
				exitClassObject.Call("ShowExitDialog");// Android Back Key Exit Alertbox
			}

		}
	}
}
