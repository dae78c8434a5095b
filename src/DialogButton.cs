using UnityEngine;

public delegate void ClickHandler(GameObject sender);

/// <summary>
/// Turns the engine's mouse messages (touches on a phone) into the button's two events.
/// </summary>
public class DialogButton : MonoBehaviour {

	public event ClickHandler TouchDown_Click_Event, TouchUp_Click_Event;

	void OnMouseDown()
	{
		if(TouchDown_Click_Event != null)
			TouchDown_Click_Event(gameObject);
	}

	void OnMouseUp()
	{
		if(TouchUp_Click_Event != null)
			TouchUp_Click_Event(gameObject);
	}
}
