/*
 * Dismisses the objective panel. Touch-down plays the click, and touch-up deactivates Objective,
 * which lets MainScript's timer start and its buttons show.
 */
using UnityEngine;

public class OkButton : MonoBehaviour {
	
	public GameObject OKbutton, Objective;
	
	AudioScript mAudioScript;
	
	void Start () {
		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
		// The null check lets this component sit on objects that have no OK button.
		if( OKbutton != null ) {
			OKbutton.GetComponent<DialogButton>().TouchDown_Click_Event += OKbuttonClickListener;
			OKbutton.GetComponent<DialogButton>().TouchUp_Click_Event += OKbuttonUpClickListener;
		}
	}
	
	void OKbuttonClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void OKbuttonUpClickListener(GameObject sender) {
		Objective.SetActive(false);
	}
}
