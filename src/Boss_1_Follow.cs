/*
 * Drives a chasing boss along its path: each frame Update picks a target speed and ramp rate from
 * the boss's distance to the player, eases the path speed toward that target, and records the
 * player's position so LateUpdate can turn the mesh toward it. A once-per-second check on whether
 * the boss is no more than five units past the player on x feeds the same state. So do trigger
 * events for speed overrides, animation, reset and player death.
 */
using UnityEngine;

public class Boss_1_Follow : MonoBehaviour
{
	// Start of variables
	
	// Private Variables
	private MoveAlongPath _moveAlongPath;
	private PlayerMotor _playerMotor;
	private PlayerState _playerState;
	private Transform _player;
	private Transform _mesh;
	private Transform _transform;
	private float _speed;
	private float _tmpSpeed;
	private float _tmpMult;
	private Vector3 _finalPlayerPos;
	private Vector3 _refVel;
	private bool _playerIsInFront;
	private bool _overrideSpeed;
	float _distanceThreshold = 8f;
	float _maxDistanceThreshold = 17f;
	float _maxSpeed = 29f;
	float _lowSpeed = 14f;
	float _reverseDistanceThreshold = 5f;
	Animation _boss_1_Animation;
	
	// End of variables

	// Most of the code logic is in update and lateupdate
	
	void Awake () {
		// _speed starts at _lowSpeed (14), so the first frames ease from there. The mesh must be a
		// child named _Mesh.
		_transform = transform;
		_moveAlongPath = GetComponent<MoveAlongPath>();
		_mesh = _transform.FindChild("_Mesh");
		_speed = _lowSpeed;
        _boss_1_Animation = GetComponentInChildren<Animation>();
	}
	
	/// <summary>
	/// The events are static, so removing the handlers in OnDisable keeps a disabled boss from
	/// still receiving them.
	/// </summary>
	void OnEnable () {
		BossActionTrigger.OnChangeSpeed += SpeedChange;
		BossActionTrigger.OnChangeAnimation += AnimationChange;
		GameManager.OnResetCharacter += Reset;
		DeathTrigger.OnPlayerIsDead += BossLaugh;
	}
	
	void OnDisable () {
		BossActionTrigger.OnChangeSpeed -= SpeedChange;
		BossActionTrigger.OnChangeAnimation -= AnimationChange;
		GameManager.OnResetCharacter -= Reset;
		DeathTrigger.OnPlayerIsDead -= BossLaugh;
	}
	
	void Start () {
		// The spawned player clone must exist before Start runs. Its motor speed and dead flag are
		// read every frame.
		_player = CharacterSpawner.instances.inGamePlayerClone.transform;
		_playerMotor = _player.GetComponent<PlayerMotor>();
		_playerState = _player.GetComponent<PlayerState>();
		
		// Calls IsPlayerInFront by name every second, first after 0.01 s, so _playerIsInFront can
		// lag the real positions by up to a second.
		InvokeRepeating("IsPlayerInFront", 0.01f, 1.0f);
	}
	
	void Update () {
		// While a trigger override is active, _tmpSpeed keeps the value from SpeedChange and
		// _tmpMult keeps its last value, so only the easing below runs.
		if(!_overrideSpeed)
		{
			if(_playerMotor.speed > 0f)
			{
				// Example with the player at speed 20: at 10 units the target is 23 at 10 units/s.
				// At 20 units the target of 30 is cut to 29. At 5 units the target is 16 at 30
				// units/s, with the attack clip.
				if(Vector3.Distance(_transform.position,_player.position) >= _maxDistanceThreshold)
				{
					_tmpSpeed = _playerMotor.speed + 10;
					_tmpMult = 10;
					PlayAnimation("Boss_1_Jaw_OpenCycle");
				}
				else if(Vector3.Distance(_transform.position,_player.position) >= _distanceThreshold)
				{
					_tmpSpeed = _playerMotor.speed + 3f;
					_tmpMult = 10;
					PlayAnimation("Boss_1_Jaw_OpenCycle");
				}
				else
				{
					_tmpSpeed = _playerMotor.speed - 4f;
					_tmpMult = 30f;
					PlayAnimation("Boss_1_Attack");
				}
			}
			else if(_playerMotor.speed <= 0f)
			{
				_tmpSpeed = _lowSpeed;
				_tmpMult = 20f;
			}
					
			// This halt replaces every branch above when the boss is over five units past the
			// player or the player is dead.
			if(!_playerIsInFront || _playerState.isDead)
			{
				_tmpSpeed = 0;
				_tmpMult = 30f;
			}
			
			_tmpSpeed = Mathf.Min(_tmpSpeed, _maxSpeed);				
		}
		
		// _tmpMult is a rate in speed units per second, so going from 14 to 23 at rate 10 takes
		// 0.9 s.
		_speed = Mathf.MoveTowards(_speed, _tmpSpeed, Time.deltaTime * _tmpMult);
		_moveAlongPath.speed = _speed;
		
		_finalPlayerPos = _player.position;
	}
	
	void LateUpdate () {
		// The look point is one SmoothDamp step from the mesh toward the player's last position,
		// so the facing follows the damped velocity in _refVel instead of snapping.
		var newPos = Vector3.SmoothDamp(_mesh.position, _finalPlayerPos, ref _refVel, 1.0f);
		_mesh.LookAt(newPos);
	}
	
	void IsPlayerInFront () {
		// True when boss x ≤ player x + 5: with the player at x 100, a boss at 104 counts as in
		// front and one at 106 does not.
		_playerIsInFront = _transform.position.x <= _player.position.x + _reverseDistanceThreshold ? true : false;
	}

	void SpeedChange (bool overrideSpeed, float newSpeed) {
		if(overrideSpeed)
		{
			_overrideSpeed = true;
			_tmpSpeed = newSpeed;
		}
		else
		{
			_overrideSpeed = false;
		}
	}
	
	void PlayAnimation (string animationName) {
		// Skipping a clip that is already playing keeps the per-frame calls from restarting it.
		if(!_boss_1_Animation.IsPlaying(animationName))
        	_boss_1_Animation.CrossFadeQueued(animationName, 0.2f, QueueMode.PlayNow);
	}
	
	void BossLaugh () {
		_boss_1_Animation.CrossFade("Boss_1_Laugh", 0.1f);
	}
	
	void AnimationChange () {
		_boss_1_Animation.CrossFade("Boss_1_Angry", 0.1f);
	}
	
	void Reset () {
		_overrideSpeed = false;
		_speed = _lowSpeed;
		// Setting this true keeps the boss from being held at zero until the next one-second
		// check.
		_playerIsInFront = true;
	}
}
