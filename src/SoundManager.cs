using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource musicSource, soundSource;
	public AudioClip buttonClip, beepClip, deathClip, carrotClip, jetClip, coinClip, wormClip;

	/// <summary>
	/// Awake sets this, as GUIManager does, so the other scripts reach the sounds from their Start on.
	/// </summary>
	private static SoundManager instance;
	public static SoundManager Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
	}

	public void PlayButtonSound ()
	{
		soundSource.PlayOneShot (buttonClip);
	}

	public void PlayBeepSound ()
	{
		soundSource.PlayOneShot (beepClip);
	}

	public void PlayDeathSound ()
	{
		soundSource.PlayOneShot (deathClip);
	}

	public void PlayCarrotSound ()
	{
		soundSource.PlayOneShot (carrotClip);
	}

	public void PlayJetSound ()
	{
		soundSource.PlayOneShot (jetClip);
	}

	public void PlayCoinSound ()
	{
		soundSource.PlayOneShot (coinClip);
	}

	public void PlayWormSound ()
	{
		soundSource.PlayOneShot (wormClip);
	}

	/// <summary>
	/// The sound button: mutes or unmutes music and sounds together and saves the choice, as
	/// GUIManager.SoundOn and SoundOff do. GUIManager swaps the icons before calling this.
	/// </summary>
	public void MusicControl ()
	{
		musicSource.mute = !musicSource.mute;
		soundSource.mute = musicSource.mute;
		PlayerPrefs.SetInt ("sound", musicSource.mute ? 0 : 1);
		PlayerPrefs.Save ();
	}
}
