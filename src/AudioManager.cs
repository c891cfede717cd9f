using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays music and sound effects. Each effect gets its own AudioSource, destroyed when its clip
/// ends; the music keeps one source. A muted channel plays nothing. The mute state comes from
/// "MuteMusic" and "MuteSfx" (1 = muted), which the settings toggles save, so it survives a
/// restart.
/// </summary>
public class AudioManager : UnitySingleton<AudioManager>
{
	/// <summary>
	/// Raised with true when the music is muted and with false when it is turned on again.
	/// </summary>
	public static event Action<bool> OnMusicStop;
	/// <summary>
	/// Raised with true when the effects are muted and with false when they are turned on again.
	/// </summary>
	public static event Action<bool> OnSFXStop;

	public bool enableSFX = true;
	private bool enableMusic = true;
	private AudioSource musicSource;

	void Awake()
	{
		enableSFX = PlayerPrefs.GetInt("MuteSfx", 0) == 0;
		enableMusic = PlayerPrefs.GetInt("MuteMusic", 0) == 0;
	}

	/// <summary>
	/// The last parameter, flag, is not used.
	/// </summary>
	public AudioSource PlaySFX(AudioClip clip, SoundType type = SoundType.SFX, float volume = 1f, float pitch = 1f, bool flag = true)
	{
		return Play(clip, transform, IsOn(type), volume, pitch);
	}

	/// <summary>
	/// Plays clip from target's place, following it.
	/// </summary>
	public AudioSource PlaySFX3d(AudioClip clip, Transform target, float volume, bool flag)
	{
		return Play(clip, target, enableSFX, volume, 1f);
	}

	public void StopSFX(AudioSource source)
	{
		if (source != null)
		{
			source.Stop();
			Destroy(source.gameObject);
		}
	}

	/// <summary>
	/// Plays clip on the music source, which is returned and kept for the next track.
	/// </summary>
	public AudioSource PlayMusic(AudioClip clip, SoundType type, float volume, bool flag)
	{
		if (musicSource == null)
		{
			musicSource = gameObject.AddComponent<AudioSource>();
		}
		musicSource.clip = clip;
		musicSource.volume = volume;
		if (IsOn(type))
		{
			musicSource.Play();
		}
		else
		{
			musicSource.Stop();
		}
		return musicSource;
	}

	/// <summary>
	/// Fades the music to volume (musicOn) or to silence over duration seconds of real time. sfxOn
	/// is not used: the effects are left as they are.
	/// </summary>
	public void CrossFade(bool musicOn, bool sfxOn, float duration, float volume)
	{
		if (musicSource != null)
		{
			StartCoroutine(FadeMusic(musicOn ? volume : 0f, duration));
		}
	}

	public void PauseMusic()
	{
		if (enableMusic)
		{
			enableMusic = false;
			if (OnMusicStop != null)
			{
				OnMusicStop(true);
			}
		}
	}

	public void UnPauseMusic()
	{
		if (!enableMusic)
		{
			enableMusic = true;
			if (OnMusicStop != null)
			{
				OnMusicStop(false);
			}
		}
	}

	public void PauseSFX()
	{
		if (enableSFX)
		{
			enableSFX = false;
			if (OnSFXStop != null)
			{
				OnSFXStop(true);
			}
		}
	}

	public void UnPauseSFX()
	{
		if (!enableSFX)
		{
			enableSFX = true;
			if (OnSFXStop != null)
			{
				OnSFXStop(false);
			}
		}
	}

	private bool IsOn(SoundType type)
	{
		return type == SoundType.Music ? enableMusic : enableSFX;
	}

	private AudioSource Play(AudioClip clip, Transform parent, bool on, float volume, float pitch)
	{
		GameObject obj = new GameObject("SFX");
		obj.transform.parent = parent;
		obj.transform.localPosition = Vector3.zero;
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		if (on)
		{
			source.Play();
		}
		Destroy(obj, clip != null ? clip.length : 0f);
		return source;
	}

	IEnumerator FadeMusic(float target, float duration)
	{
		float start = musicSource.volume;
		float begin = Time.realtimeSinceStartup;
		float t = 0f;
		while (t < 1f && musicSource != null)
		{
			t = duration > 0f ? (Time.realtimeSinceStartup - begin) / duration : 1f;
			musicSource.volume = Mathf.Lerp(start, target, t);
			yield return null;
		}
	}
}
