/*
 * Moves a boss that stays ahead of the player along its path, measuring distance on x alone. It
 * matches the player's speed within 30 units, runs 5 slower up to 40, and aims for zero beyond
 * that. LateUpdate then pins the mesh rotation and pushes the boss so that after it runs the boss
 * is at least 25 units ahead on x.
 */
using UnityEngine;

public class Boss_3_Follow : MonoBehaviour
{
	// Start of variables
	
	// SFX Variables
	public AudioClip _bossFlee;
	
	// Private Variables
	private MoveAlongPath _moveAlongPath;
	private PlayerMotor _playerMotor;
	private Transform _player;
	private Transform _mesh;
	private Transform _transform;
	private float _speed;
	private float _tmpSpeed;
	private float _tmpMult;
	private bool _overrideSpeed;
	float _distanceThreshold = 40f;
	float _maxDistanceThreshold = 25f;
	float _maxSpeed = 28f;
	float _lowSpeed = 14;
	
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
	}
	
	void OnDisable () {
		BossActionTrigger.OnChangeSpeed -= SpeedChange;
		BossActionTrigger.OnChangeAnimation -= AnimationChange;
		GameManager.OnResetCharacter -= Reset;
	}
	
	void Start () {
		_player = CharacterSpawner.instances.inGamePlayerClone.transform;
		_playerMotor = _player.GetComponent<PlayerMotor>();
	}
	
	void Update () {
		if(!_overrideSpeed)
		{
			if(_playerMotor.speed > 0f)
			{
				// Zeroing y and z makes the distance the x gap alone, so height or lane changes do
				// not affect the speed choice.
				var newBossPos = new Vector3(_transform.position.x, 0f, 0f);
				var newPlayerPos = new Vector3(_player.position.x, 0f, 0f);
				
				if(Vector3.Distance(newBossPos,newPlayerPos) >= _distanceThreshold)
				{
					_tmpSpeed = 0f;
					_tmpMult = 10f;
				}
				else if(Vector3.Distance(newBossPos,newPlayerPos) >= _maxDistanceThreshold + 5f)
				{
					_tmpSpeed = _playerMotor.speed - 5;					
					_tmpMult = 10f;
				}	
				else
				{					
					_tmpSpeed = _playerMotor.speed;
					_tmpMult = 10f;
				}
			}
			else if(_playerMotor.speed <= 0f)
			{
				_tmpSpeed = 0f;
				_tmpMult = 20f;
			}
			
			_tmpSpeed = Mathf.Min(_tmpSpeed, _maxSpeed);
		}
		
		_speed = Mathf.MoveTowards(_speed, _tmpSpeed, Time.deltaTime * _tmpMult);
		_moveAlongPath.speed = _speed;
	}
	
	void LateUpdate () {
		// The mesh is set to 180 degrees around y every frame, whatever the movement.
		_mesh.eulerAngles = new Vector3(0,180,0);
		var newPos = _transform.position;
		// Example: with the player at x 100, a boss at 120 moves to 125, while a boss at 130
		// stays.
		newPos.x = Mathf.Max(_player.position.x + _maxDistanceThreshold,_transform.position.x);
		_transform.position = newPos;
	}
	
	void SpeedChange (bool overrideSpeed, float newSpeed) {
		if(overrideSpeed)
		{
			_overrideSpeed = true;
			// No rate is set here, so the override target is approached at whatever _tmpMult
			// Update last chose.
			_tmpSpeed = newSpeed;
		}
		else
		{
			_overrideSpeed = false;
		}
	}
	
	void AnimationChange () {
		AudioManager.Instance.PlaySFX(_bossFlee, SoundType.SFX, 1f, 1f,true);
	}
	
	void Reset () {
		_overrideSpeed = false;
		// Only _speed returns to 14; the next Update recomputes the target.
		_speed = _lowSpeed;
	}
}
