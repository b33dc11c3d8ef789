using System;
using UnityEngine;

/// <summary>
/// Music and sound player, made on first use of Self and kept across scenes. Clips come from
/// Resources "Sound/NAME"; music N is "Sound/musicN".
/// </summary>
[Serializable]
public class SoundPlay : MonoBehaviour
{
	private static SoundPlay self;
	private AudioSource music;
	// The music MusicSmoothEnd is fading out.
	private AudioSource fade;
	private AudioSource sound;
	private float vol_music = 1f;
	// Sound volume; below 0 (not set yet) it follows SoundManager.vol_sound.
	private float vol_sound = -1f;
	private bool fading;

	public static SoundPlay Self
	{
		get
		{
			if (self == null)
			{
				GameObject obj = new GameObject("SoundPlay");
				DontDestroyOnLoad(obj);
				self = (SoundPlay)obj.AddComponent(typeof(SoundPlay));
			}
			return self;
		}
	}

	public virtual void Awake()
	{
		music = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		fade = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		sound = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		music.loop = true;
	}

	/// <summary>
	/// Lowers the fading music by its full volume a second, then stops it.
	/// </summary>
	public virtual void Update()
	{
		if (!fading)
			return;
		fade.volume -= vol_music * Time.unscaledDeltaTime;
		if (fade.volume <= 0f)
		{
			fade.Stop();
			fading = false;
		}
	}

	public virtual AudioClip Get_Sound(string name)
	{
		return Resources.Load("Sound/" + name, typeof(AudioClip)) as AudioClip;
	}

	public virtual void PlaySound(string name)
	{
		sound.PlayOneShot(Get_Sound(name), vol_sound < 0f ? SoundManager.vol_sound : vol_sound);
	}

	public virtual void PlayMusic()
	{
		PlayMusic(0);
	}

	public virtual void PlayMusic(int index)
	{
		music.Stop();
		music.clip = Get_Sound("music" + index);
		music.volume = vol_music;
		music.Play();
	}

	public virtual void Set_MusicVol(float vol)
	{
		vol_music = vol;
		music.volume = vol;
	}

	public virtual void Set_SoundVol(float vol)
	{
		vol_sound = vol;
	}

	public virtual void Set_MusicLoop(bool loop)
	{
		music.loop = loop;
	}

	/// <summary>
	/// Fades the current music out over about a second; music played after this starts fresh.
	/// </summary>
	public virtual void MusicSmoothEnd()
	{
		AudioSource t = fade;
		fade.Stop();
		fade = music;
		music = t;
		music.loop = fade.loop;
		fading = true;
	}
}
