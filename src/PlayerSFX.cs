/*
 * Plays the player's sound effects through one AudioSource, so each new effect replaces the clip
 * that was playing. Whether sounds play is copied from AudioManager in Awake and then follows its
 * stop event. The player state is found among the children of this object's root.
 */
using UnityEngine;
using System.Collections;

public class PlayerSFX : MonoBehaviour
{
	public AudioClip footStep;
	public AudioClip jump;
	public AudioClip doubleJump;
	public AudioClip roll;
	public AudioClip slidingOnIce;
	public AudioClip jumpWhileClimbUpDown;
	public AudioClip climbUpDown;
	public AudioClip wallSlide;

	private PlayerState _playerState;
	
	private AudioSource _audioSource;
	
	private bool _enableSFX;
	
	// double jump things
	private int _doubleJumpRndLimit = 2;
	private int _doubleJumpRnd;

	private float _volume;
	
	void Awake()
	{
		_audioSource = gameObject.audio;	
		
		_enableSFX = UnitySingleton<AudioManager>.Instance.enableSFX;
		
		_playerState = transform.root.gameObject.GetComponentInChildren<PlayerState>();
	}
	
	void OnEnable()
	{
		AudioManager.OnSFXStop += SFXStop;
	}
	
	void OnDisable()
	{
		AudioManager.OnSFXStop -= SFXStop;
	}

	public void Fall()
	{
		if(_audioSource.isPlaying && _audioSource.clip == wallSlide)
		{
			_audioSource.Stop();
		}
	}
	
	private void FootStepSFX()
	{
		if(_playerState.state == PlayerState.CharacterState.Running)
		{
			PlaySfx(footStep);
		}
	}
	
	public void JumpSFX()
	{
		float pitch = Random.Range(1.0f, 1.05f);

		PlaySfx(jump, pitch);
	}

	public void DoubleJumpSFX()
	{
		AudioClip sfx;
		float pitch = 1.0f;

		// The calls run in a cycle of three: the first two play the jump clip at pitch 1.5. The
		// third has a one-in-three chance of doing that again, and otherwise plays the double-jump
		// clip at pitch 1, then restarts the count.
		if(_doubleJumpRnd < _doubleJumpRndLimit)
		{
			_doubleJumpRnd += 1;
			sfx = jump;
			pitch = 1.5f;
		}
		else
		{
			int pitchRnd = Random.Range(0, 3);
	
			if(pitchRnd == 0)
			{
				pitch = 1.5f;
				sfx = jump;
			}
			else
			{
				pitch = 1.0f;
				sfx = doubleJump;	
			}
			
			_doubleJumpRnd = 0;
		}

		PlaySfx(sfx, pitch);
	}
	
	public void RollSFX()
	{
		PlaySfx(roll);
	}
	
	public void WallJumpSFX()
	{
		PlaySfx(jump);
	}
	
	public void SlidingOnIceSFX()
	{
		PlaySfx(slidingOnIce);
	}
	
	public void WallSlide()
	{
		// Starts only when the source is idle, so it never cuts off another effect; the fade then
		// drops the volume from 1 to near 0 and raises it back.
		if(!_audioSource.isPlaying)
		{
			PlaySfx(wallSlide, 1, 1, true);
			
			StartCoroutine(FadeInOut(wallSlide, 0.0f, 1.0f, 0.5f));
		}
	}

	public void JumpWhileClimbUpDown()
	{
		PlaySfx(jumpWhileClimbUpDown);
	}
	
	public void CLimbUpDown()
	{
		if(!_audioSource.isPlaying)
		{
			PlaySfx(climbUpDown);
		}
	}
	
	public void StopWhileClimbing()
	{
		if(_audioSource.clip == climbUpDown && _audioSource.isPlaying)
		{
			_audioSource.Stop();
		}
	}
	
	private void PlaySfx(AudioClip sfx, float sfxPitch = 1.0f, float vol = 1.0f, bool looping = false)
	{
		if(_enableSFX)
		{
			_audioSource.clip = sfx;
			_audioSource.pitch = sfxPitch;
			_audioSource.volume = vol;
			_audioSource.loop = looping;
			_audioSource.Play();
		}
	}

	private void SFXStop(bool stopSFX)
	{
		_enableSFX = (stopSFX) ? false : true;
	}

	IEnumerator FadeInOut(AudioClip clip, float startVolume, float endVolume, float duration)
	{
		float _t = startVolume;

		// Stops when another clip takes the source or _t reaches 1; with a duration of 0.5 each
		// frame adds twice its deltaTime, about 30 frames at 60 per second.
		while(clip == _audioSource.clip && _t < 1.0f)
		{
			_t += Time.deltaTime * (1 / duration);
			_volume = _t * endVolume;
			_audioSource.volume = _volume;
			yield return null;
		}
	}
}
