using UnityEngine;

/// <summary>
/// Plays the scene's music and sounds through the camera's AudioSource, unless sounds are off.
/// </summary>
public class AudioScript : MonoBehaviour {

	public AudioClip BackgroundMusic, ButtonClick;
	public AudioClip[] Sounds;

	/// <summary>
	/// -1 loops the background music; any other index plays that sound once.
	/// </summary>
	public void playMusic(int index)
	{
		if(!StaticVariables.soundsEnabled)
			return;
		AudioSource source = GetComponent<AudioSource>();
		if(index == -1)
		{
			source.clip = BackgroundMusic;
			source.loop = true;
			source.Play();
		}
		else
		{
			source.PlayOneShot(Sounds[index]);
		}
	}

	public void playButtonClickSound()
	{
		if(StaticVariables.soundsEnabled)
			GetComponent<AudioSource>().PlayOneShot(ButtonClick);
	}
}
