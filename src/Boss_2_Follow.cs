/*
 * Moves a boss that keeps ahead of the player along its path. Update aims 3 above the player's
 * speed within 30 units, 10 below it up to 35, and zero at 35 or more, then eases the path speed
 * toward that target. The mesh turns toward a look point that starts at the world origin and moves
 * to just behind the boss whenever a projectile trigger fires. On reset the look point returns to
 * the origin, or goes near the reset point once any checkpoint was reached. Trigger events can
 * override the speed and play flee and shooting sounds.
 */
using UnityEngine;

public class Boss_2_Follow : MonoBehaviour
{
	// Start of variables
	
	// SFX Variables
	public AudioClip _bossShooting;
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
	private Vector3 _refVel;
	private bool _overrideSpeed;
	private bool _checkPointReached;
	private Vector3 _targetLookVector;
	private Transform _bossResetPoint;
	float _distanceThreshold = 30f;
	float _maxDistanceThreshold = 35f;
	float _maxSpeed = 23f;
	float _lowSpeed = 13;
	
	// End of variables

	// Most of the code logic is in update and lateupdate
	
	void Awake () {
		_transform = transform;
		_moveAlongPath = GetComponent<MoveAlongPath>();
		_mesh = _transform.FindChild("_Mesh");
		_speed = _lowSpeed;
		_targetLookVector = Vector3.zero;
		// Awake needs a parent with a child named _BossResetPoint.
		_bossResetPoint = this.transform.parent.Find("_BossResetPoint");
	}
	
	void OnEnable () {
		BossActionTrigger.OnChangeSpeed += SpeedChange;
		BossActionTrigger.OnChangeAnimation += AnimationChange;
		Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile += InstantiateProjectile;
		GameManager.OnResetCharacter += Reset;
		CheckPointTrigger.OnActivateCheckPoint += CheckPoint;
	}
	
	void OnDisable () {
		BossActionTrigger.OnChangeSpeed -= SpeedChange;
		BossActionTrigger.OnChangeAnimation -= AnimationChange;
		Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile -= InstantiateProjectile;
		GameManager.OnResetCharacter -= Reset;
		CheckPointTrigger.OnActivateCheckPoint -= CheckPoint;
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
				// Example with the player at speed 20: a 32 unit gap gives target 10, a 20 unit
				// gap gives 23, and a 36 unit gap gives 0.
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
					_tmpSpeed = _playerMotor.speed + 3f;
					_tmpMult = 10f;
				}
			}
			else if(_playerMotor.speed <= 0f)
			{
				// A stopped player stops the boss, ramping down at 20 units per second.
				_tmpSpeed = 0f;
				_tmpMult = 20f;
			}
			
			_tmpSpeed = Mathf.Min(_tmpSpeed, _maxSpeed);
		}
		
		_speed = Mathf.MoveTowards(_speed, _tmpSpeed, Time.deltaTime * _tmpMult);
		_moveAlongPath.speed = _speed;
	}
	
	void LateUpdate () {
		// SmoothDamp over 0.75 s gives a point a damped step from the mesh toward
		// _targetLookVector, so LookAt turns the mesh gradually toward that fixed target.
		var newLookPos = Vector3.SmoothDamp(_mesh.position, _targetLookVector, ref _refVel, 0.75f);
		_mesh.LookAt(newLookPos);
	}
	
	void SpeedChange (bool overrideSpeed, float newSpeed) {
		if(overrideSpeed)
		{
			_overrideSpeed = true;
			_tmpSpeed = newSpeed;
			// Overridden speeds ramp at 20 units per second, and that rate stays after the
			// override ends until Update picks a new one.
			_tmpMult = 20f;
		}
		else
		{
			_overrideSpeed = false;
		}
	}
	
	void AnimationChange () {
		AudioManager.Instance.PlaySFX(_bossFlee, SoundType.SFX, 1f, 1f,true);
	}
	
	void InstantiateProjectile () {
		// The look point is five units toward lower x from where the boss is when the trigger
		// fires. It stays there until the next projectile or reset.
		_targetLookVector = _transform.position - new Vector3(5f, 0f, 0f);
		// Random.Range with floats includes both ends, so the pitch varies between 0.9 and 1.25.
		var randomPitch = Random.Range(0.9f, 1.25f);
		AudioManager.Instance.PlaySFX(_bossShooting, SoundType.SFX, 1f, randomPitch,true);
	}
	
	void Reset () {
		_overrideSpeed = false;
		_tmpSpeed = 0f;
		// After a checkpoint the look point is ten units toward lower x from the reset point;
		// otherwise it returns to the origin as in Awake.
		if(_checkPointReached)
		{
			_targetLookVector = _bossResetPoint.position - new Vector3(10f, 0f, 0f);
		}
		else
		{
			_targetLookVector = Vector3.zero;
		}
	}
	
	void CheckPoint (int id) {
		// The id is ignored, so any checkpoint sets the flag, and nothing in this class clears it.
		_checkPointReached = true;
	}
}
