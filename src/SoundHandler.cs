using UnityEngine;

/// <summary>
/// The planes' one-shot and looping sounds, each on its own AudioSource.
/// </summary>
public class SoundHandler : MonoBehaviour 
{
	public static SoundHandler self;

	public AudioSource clip_alarm;
	public AudioSource clip_gear_down;
	public AudioSource clip_gear_up;
	public AudioSource clip_pop;
	public AudioSource clip_pullup;
	public AudioSource clip_scrapeground;
	public AudioSource clip_stall;
	public AudioSource clip_terrain;
	public AudioSource clip_touch;
	public AudioSource clip_touchmetal;

	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// Plays the sound from the start with the given loop and volume, or stops it when play is false.
	/// </summary>
	public static void playClip(AudioSource clip, bool play = true, bool loop = false, float volume = 1)
	{
		if(!clip)
		{
			Debug.LogError("SoundHandler : playClip : clip == null");
			return;
		}

		if(play)
		{
			clip.loop = loop;
			clip.volume = volume;
			clip.Play();
		}
		else
		{
			clip.Stop();
		}
	}

	/// <summary>
	/// Changes the volume of a sound that may be playing.
	/// </summary>
	public static void updateClip(AudioSource clip, float volume)
	{
		if(clip)
			clip.volume = volume;
	}
}
