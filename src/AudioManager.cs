/*
 * Plays the game's sounds: each sound gets an AudioSource on the audio object, which lives through
 * every scene.
 */
using UnityEngine;

public class AudioManager
{
	static AudioManager instance_;
	GameObject audioObj_;

	public static AudioManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new AudioManager();
		return instance_;
	}

	public AudioSource PlaySound(AudioClip clip)
	{
		if (audioObj_ == null)
		{
			audioObj_ = new GameObject("AudioManager");
			Object.DontDestroyOnLoad(audioObj_);
		}
		AudioSource source = audioObj_.AddComponent<AudioSource>();
		source.clip = clip;
		source.Play();
		return source;
	}
}
