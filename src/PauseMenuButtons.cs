/*
 * Handles the pause menu buttons. Each button plays the click sound on touch-down and acts on
 * touch-up. Main Menu and Restart clear the static pause flag before loading a scene, because
 * static fields survive scene loads. Not Now hides the pause panel and brings back the gameplay
 * buttons. Each button is wired only when it is assigned.
 */
using UnityEngine;

public class PauseMenuButtons : MonoBehaviour {
	
	public GameObject MainMenuButton, NotNowButton, PauseObj,Restart,Buttons;
	
	AudioScript mAudioScript;
	
	void Start () {
		
		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
		
		if( MainMenuButton != null ) {
			MainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event += MainMenuClickListener;
			MainMenuButton.GetComponent<DialogButton>().TouchUp_Click_Event += MainMenuUpClickListener;
		}
		
		if( NotNowButton != null ) {
			NotNowButton.GetComponent<DialogButton>().TouchDown_Click_Event += NotNowClickListener;
			NotNowButton.GetComponent<DialogButton>().TouchUp_Click_Event += NotNowUpClickListener;
		}
		
		if( Restart != null ) {
			Restart.GetComponent<DialogButton>().TouchDown_Click_Event += RestartClickListener;
			Restart.GetComponent<DialogButton>().TouchUp_Click_Event += RestartUpClickListener;
		}
		
	}
	
	void MainMenuClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void MainMenuUpClickListener(GameObject sender) {
		// Clears the pause flag here because the menu scene does not reset it.
		StaticVariables.game_Pause = false;
		Application.LoadLevel("MainMenuScene");
	}
	
	void NotNowClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void NotNowUpClickListener(GameObject sender) {
		// Hiding PauseObj is what lets MainScript's timer run again.
		PauseObj.SetActive(false);
		Buttons.SetActive(true);
	}
	
	void RestartClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void RestartUpClickListener(GameObject sender) {
		// Reloading the scene runs MainScript.Start again, which resets counters through
		// StaticVariables.reset; the static pause flag is not among them.
		StaticVariables.game_Pause = false;
		Application.LoadLevel(Application.loadedLevel);
	}
	
}
