/*
 * Drives two particle effects on the player from its state each frame: dust while running,
 * rolling, sliding or climbing, and a pad-jump effect during pad or Z jumps. Start spawns both
 * effect prefabs as children with emission off. Update then chooses, per character mode, which
 * effects to switch on or off.
 */
using UnityEngine;

public class PlayerFX : MonoBehaviour
{
	public GameObject dustFX;
	public GameObject padJumpFX;

	private PlayerState _playerState;

	private GameObject _dustFX;
	private GameObject _padJumpFX;
	private ParticleSystem _dustParticle;
	private ParticleSystem _padJumpParticle;
	
	private float _defaultDustEmissionRate;

	void Awake()
	{
		_playerState = GetComponent<PlayerState>();
	}

	// Use this for initialization
	void Start ()
	{
		// dustFX initialize
		_dustFX = Instantiate(dustFX) as GameObject;
		_dustFX.transform.parent = transform;
		_dustFX.transform.localPosition = new Vector3(0, -0.9f, 0);
	
		// padJumpFX initialize
		_padJumpFX = Instantiate(padJumpFX) as GameObject;
		_padJumpFX.transform.parent = transform;
		_padJumpFX.transform.localPosition = Vector3.zero;

		// dust fx
		_dustParticle = _dustFX.GetComponent<ParticleSystem>();
		_dustParticle.enableEmission = false;
		// Captured once so the sliding boost can be undone on each call.
		_defaultDustEmissionRate = _dustParticle.emissionRate;
		
		// padJump fx
		_padJumpParticle = _padJumpFX.GetComponent<ParticleSystem>();
		_padJumpParticle.enableEmission = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(_playerState.mode)
		{
			case PlayerState.CharacterMode.Horizontal:
			
				if(_playerState.state == PlayerState.CharacterState.Running || _playerState.state == PlayerState.CharacterState.Rolling || 
					_playerState.state == PlayerState.CharacterState.Sliding)
				{
					PlayDustFX(true);
				}
				else
				{
					PlayDustFX(false);
				}

				if(_playerState.state == PlayerState.CharacterState.PadJumping)
				{
					PlayPadJumpFX(true);
				}
				else
				{
					PlayPadJumpFX(false);
				}
				
				break;
			
			// Vertical mode leaves the pad-jump effect untouched and Z-jump mode leaves the dust
			// untouched, so each keeps whatever state it had when the mode changed.
			case PlayerState.CharacterMode.Vertical:
			
				if(_playerState.state == PlayerState.CharacterState.ClimbingUp || _playerState.state == PlayerState.CharacterState.StoppingOnTheRope)
				{
					PlayDustFX(true);
				}
				else
				{
					PlayDustFX(false);
				}
					
				break;
			
			case PlayerState.CharacterMode.ZJumping:
			
				if(_playerState.state == PlayerState.CharacterState.ZJumping)
				{
					PlayPadJumpFX(true);
				}
				else
				{
					PlayPadJumpFX(false);
				}
			
				break;
		}
	}

	private void PlayDustFX(bool play)
	{
		_dustParticle.enableEmission = play;

		// Play and Stop are only called on a change of state, so an effect that is already playing
		// is not restarted every frame.
		if(play && !_dustParticle.isPlaying)
		{
			 _dustParticle.Play();
		}
		else if(!play && _dustParticle.isPlaying)
		{
			_dustParticle.Stop();
		}

		// The rate is set on every call, e.g. a default of 10 becomes 20 while sliding and returns
		// to 10 afterwards.
		if(_playerState.state == PlayerState.CharacterState.Sliding)
		{
			_dustParticle.emissionRate = _defaultDustEmissionRate * 2;
		}
		else
		{
			_dustParticle.emissionRate = _defaultDustEmissionRate;
		}
	}
	
	private void PlayPadJumpFX(bool play)
	{
		_padJumpParticle.enableEmission = play;
		
		if(play && !_padJumpParticle.isPlaying)
		{
			_padJumpParticle.Play();
		}
		else if(!play && _padJumpParticle.isPlaying)
		{
			_padJumpParticle.Stop();
		}
	}
}
