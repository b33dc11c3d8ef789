using System;
using UnityEngine;

/// <summary>
/// The music and sound volumes (0..1) the option screen sets and the save keeps, and one-off sounds.
/// </summary>
public class SoundManager
{
	public static float vol_music = 1f;
	public static float vol_sound = 1f;

	/// <summary>
	/// Plays the clip once on its own object named name, which goes at the end of the frame.
	/// </summary>
	public static void CreateOnceAudio(AudioClip clip, float vol, string name)
	{
		GameObject obj = new GameObject(name);
		AudioSource source = (AudioSource)obj.AddComponent(typeof(AudioSource));
		source.PlayOneShot(clip, vol);
		UnityEngine.Object.Destroy(obj);
	}
}
