/*
 * Stores where the player respawns and puts it there on a character reset. The first spawn point
 * comes from the scene object CharacterSpawnPoint. Each checkpoint event replaces the stored
 * position and rotDirection value, and a reset moves the transform and restores rotDirection.
 */
using UnityEngine;

public class PlayerResetPosition : MonoBehaviour 
{
	private PlayerMotor _playerMotor;
	
	private Vector3 _firstSpawnPosition;
	private Vector3 _checkPointPosition;
	
	private bool _reachCheckPoint;
	private Transform _transform;
	
	private int _savedRotDirection;

	void Awake()
	{
		_transform = transform;
		
		_playerMotor = GetComponent<PlayerMotor>();
		
		_firstSpawnPosition = GameObject.Find("CharacterSpawnPoint").transform.position;
		
		_checkPointPosition = _firstSpawnPosition;
	}

	void OnEnable()
	{
		GameManager.OnResetCharacter += ResetCharacter;
		CheckPointTrigger.CheckPointPosition += CheckPointPosition;
	}

	void OnDisable()
	{
		GameManager.OnResetCharacter -= ResetCharacter;
		CheckPointTrigger.CheckPointPosition -= CheckPointPosition;
	}
	
	private void ResetCharacter()
	{		
		int newRotDirection = 1;
		
		// Before any checkpoint, resets return to the first spawn with direction 1; once a
		// checkpoint is reached the flag is never cleared here.
		if(_reachCheckPoint == false)
		{
			_checkPointPosition = _firstSpawnPosition;
			_savedRotDirection = newRotDirection;
		}	
		
		_transform.position = _checkPointPosition;	
		_playerMotor.rotDirection = _savedRotDirection;
	}
	
	private void CheckPointPosition(Vector3 checkPointPosition, int rotDirection)
	{
		if(_reachCheckPoint == false)
		{
			_reachCheckPoint = true;
		}
		
		_checkPointPosition = checkPointPosition;
		_savedRotDirection = rotDirection;
	}
}
