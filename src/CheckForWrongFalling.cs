/*
 * Detects a player falling with no ground below and raises OnSelfEliminatePlayer once after more
 * than two seconds of it. A timed poll started in Awake checks every second. Death clears the
 * timer and blocks a new one until a character reset, which clears all flags so the event can fire
 * again.
 */
using UnityEngine;
using System;

public class CheckForWrongFalling : MonoBehaviour
{
	public static event Action OnSelfEliminatePlayer;

	[HideInInspector]
	public LayerMask layerMask;
	
	private CharacterController _cc;
	
	private bool _isFalling;
	private bool _isDead;
	
	private float _fallingStartTime;
	private float _fallingTimeThreshold = 2.0f;
	
	private Transform _transform;
	
	private bool _hasSendedEvent; // event OnSelfEliminatePlayer

	private PlayerState _playerState;

	#region Awake & Start
	
	void Awake()
	{
		InvokeRepeating("SearchForGround", 0.01f, 1.0f);

		_transform = transform;
		
		_cc = GetComponent<CharacterController>();
		
		_playerState = _cc.gameObject.GetComponent<PlayerState>();
	}
	
	void OnEnable()
	{
		GameManager.OnResetCharacter += Reset;
		DeathTrigger.OnPlayerIsDead += PlayerIsDead;
	}

	void OnDisable()
	{
		GameManager.OnResetCharacter -= Reset;
		DeathTrigger.OnPlayerIsDead -= PlayerIsDead;
	}
	
	private void Reset()
	{
		_isFalling = false;
		_isDead = false;
		_hasSendedEvent = false;
	}

	private void PlayerIsDead()
	{
		_isDead = true;
		_isFalling = false;
		_hasSendedEvent = false;
	}
	
	#endregion

	#region Methods

	private void SearchForGround()
	{
		if(!_hasSendedEvent)
		{
			if(_cc.velocity.y < 0 && _playerState.state == PlayerState.CharacterState.Falling)
			{
				if(!Physics.Raycast(_transform.position, Vector3.down, 250.0f, layerMask))
				{						
					if(!_isDead && !_isFalling)
					{
						_isFalling = true;
						_fallingStartTime = Time.time;
					}
					else if(_isFalling && (Time.time - _fallingStartTime) > _fallingTimeThreshold && !_hasSendedEvent)
					{
						_hasSendedEvent = true;

						if(OnSelfEliminatePlayer != null)
							OnSelfEliminatePlayer();
					}
				}
				else if(!_isDead)
				{
					_isFalling = false;
				}
			}
			else if(!_isDead)
			{
				_isFalling = false;
			}
		}
		else
		{
			if(!_isDead)
			{
				_isFalling = false;
			}
		}
	}
	#endregion
}
