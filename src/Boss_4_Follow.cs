/*
 * Moves a boss that runs ahead of the player along its path: faster than the player within 25
 * units, slower up to 35, aiming for zero beyond. A once-per-second check halts the boss when it
 * is less than five units ahead on x. LateUpdate snaps it to five units ahead while the player
 * lives and no override runs. The mesh turns toward the player's latest position, and death, reset
 * and trigger events switch these rules.
 */
using UnityEngine;

public class Boss_4_Follow : MonoBehaviour
{
	// Start of variables
	
	// SFX Variables
	public AudioClip bossFlee;
	
	// Private Variables
	private MoveAlongPath _moveAlongPath;
	private PlayerMotor _playerMotor;
	private Transform _player;
	private Transform _mesh;
	private Transform _transform;
	private float _speed;
	private float _tmpSpeed;
	private float _tmpMult;
	private Vector3 _finalPlayerPos;
	private Vector3 _refVel;
	private bool _playerIsInBack;
	private bool _overrideSpeed;
	private bool _checkPointReached;
	private bool _playerIsDead;
	float _distanceThreshold = 25f;
	float _maxDistanceThreshold = 35f;
	float _maxSpeed = 29f;
	float _lowSpeed = 14f;
	float _reverseDistanceThreshold = 5;

	// End of variables

	// Most of the code logic is in update and lateupdate
	
	void Awake () {
		_transform = transform;
		_moveAlongPath = GetComponent<MoveAlongPath>();
		_mesh = _transform.FindChild("_Mesh");
		_speed = _lowSpeed;
	}
	
	void OnEnable () {
		BossActionTrigger.OnChangeSpeed += SpeedChange;
		BossActionTrigger.OnChangeAnimation += AnimationChange;
		GameManager.OnResetCharacter += Reset;
		DeathTrigger.OnPlayerIsDead += PlayerIsDead;
	}
	
	void OnDisable () {
		BossActionTrigger.OnChangeSpeed -= SpeedChange;
		BossActionTrigger.OnChangeAnimation -= AnimationChange;
		GameManager.OnResetCharacter -= Reset;
		DeathTrigger.OnPlayerIsDead -= PlayerIsDead;
	}
	
	void Start () {
		_player = CharacterSpawner.instances.inGamePlayerClone.transform;
		_playerMotor = _player.GetComponent<PlayerMotor>();

		InvokeRepeating("IsPlayerInBack", 0.01f, 1.0f);
	}
	
	void Update () {
		if(!_overrideSpeed)
		{
			// There is no branch for a stopped player, so _tmpSpeed then keeps its previous value
			// unless the check below zeroes it.
			if(_playerMotor.speed > 0f)
			{
				// Example with the player at speed 20: the target is 24 within 25 units, 10
				// between 25 and 35, and 0 at 35 or more.
				if(Vector3.Distance(_transform.position,_player.position) >= _maxDistanceThreshold)
				{
					_tmpSpeed = 0f;
					_tmpMult = 10f;
				}
				else if(Vector3.Distance(_transform.position,_player.position) >= _distanceThreshold)
				{
					_tmpSpeed = _playerMotor.speed - 10f;					
					_tmpMult = 10f;
				}	
				else
				{					
					_tmpSpeed = _playerMotor.speed + 4f;
					_tmpMult = 10f;
				}
			}
					
			// _playerIsInBack is refreshed only by the repeating call from Start, so it can lag by
			// up to a second.
			if(!_playerIsInBack)
			{
				_tmpSpeed = 0f;
				_tmpMult = 30f;
			}
			
			_tmpSpeed = Mathf.Min(_tmpSpeed, _maxSpeed);		
		}
		
		_speed = Mathf.MoveTowards(_speed, _tmpSpeed, Time.deltaTime * _tmpMult);
		_moveAlongPath.speed = _speed;
		
		_finalPlayerPos = _player.position;     //change the look at position
	}
	
	void LateUpdate () {
		var newLookPos = Vector3.SmoothDamp(_mesh.position, _finalPlayerPos, ref _refVel, 1);
		_mesh.LookAt(newLookPos);

		if (!_playerIsDead && !_overrideSpeed) {   //the monster position not playerposition	
			// Example: with the player at x 50, a boss at 53 is placed at the player's position
			// plus 5 on x, taking the player's y and z too.
			if(_transform.position.x - _player.position.x < _reverseDistanceThreshold) {
				_transform.position = _player.position + Vector3.right * _reverseDistanceThreshold;
			}
		}
	}
	
	void IsPlayerInBack () {
		// True when boss x ≥ player x + 5, so at exactly five units ahead the boss still moves.
		_playerIsInBack = (_transform.position.x >= _player.position.x + _reverseDistanceThreshold) ? true : false;
	}

	void SpeedChange (bool overrideSpeed, float newSpeed) {
		if(overrideSpeed)
		{
			_overrideSpeed = true;
			_tmpSpeed = newSpeed;
			_tmpMult = 20f;
		}
		else
		{
			_overrideSpeed = false;
		}
	}
	
	void AnimationChange () {
		AudioManager.Instance.PlaySFX(bossFlee, SoundType.SFX, 1f, 1f,true);
	}
	
	void Reset () {
		// The override stays on after reset only when _checkPointReached is set. The target
		// returns to 14, and clearing the dead flag re-enables the snap in LateUpdate.
		_overrideSpeed = (_checkPointReached) ? true : false;
		_tmpSpeed = _lowSpeed;
		_playerIsDead = false;
	}
	
	void PlayerIsDead () {
		_playerIsDead = true;
	}
}
