/*
 * Runs the mode selection screen. Start restores normal game speed and starts the music. Three
 * buttons follow the down-plays-sound, up-loads-scene pattern, leading to free mode, level
 * selection or back to dino selection. Update slowly spins the camera and treats Escape as Back.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ModeSelection : MonoBehaviour {
	
	public GameObject FreeMode,Challenge,Back;
	AudioScript mAudioScript;
	void Start()
	{
		// Time.timeScale is global and keeps its value across scene loads, so it is set back to 1
		// here.
		Time.timeScale = 1;

		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();

		FreeMode.GetComponent<DialogButton>().TouchDown_Click_Event += FreeModeClickListener;
		FreeMode.GetComponent<DialogButton>().TouchUp_Click_Event += FreeModeUpClickListener;
		
		Challenge.GetComponent<DialogButton>().TouchDown_Click_Event += ChallengeClickListener;
		Challenge.GetComponent<DialogButton>().TouchUp_Click_Event += ChallengeUpClickListener;
		
		Back.GetComponent<DialogButton>().TouchDown_Click_Event += BackClickListener;
		Back.GetComponent<DialogButton>().TouchUp_Click_Event += BackUpClickListener;
		mAudioScript.playMusic(-1);
	}
	void FreeModeClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	
	void FreeModeUpClickListener(GameObject sender)
	{
		Application.LoadLevel("FreeModeScene");
	}
	
	void ChallengeClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	
	void ChallengeUpClickListener(GameObject sender)
	{
		Application.LoadLevel("LevelSelection");
	}
	
	void BackClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	
	void BackUpClickListener(GameObject sender)
	{
		Application.LoadLevel("DinoSelection");
	}
	
	void Update()
	{
		// The camera is found by tag every frame and turns 20 degrees per second around the
		// vertical axis, a full turn every 18 seconds.
		GameObject.FindWithTag("MainCamera").transform.Rotate(Vector3.up * 20.0f *  Time.deltaTime);
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("DinoSelection");
		}
	}


}
