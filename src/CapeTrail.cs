/*
 * Moves a cape object onto the player while flying. A fly-mode event starts a per-frame coroutine
 * that copies the player's position. The coroutine ends once the flag goes false, or when a
 * character reset stops it and parks the cape at its hidden start position.
 */
using UnityEngine;
using System.Collections;

public class CapeTrail : MonoBehaviour
{
	private Transform _transform;
	private Transform _player;

	private bool _canFly;

	/// <summary>
	/// Parked far above the level so it stays out of view until flight starts.
	/// </summary>
	private Vector3 _capeStartPosition = new Vector3(0, 9999, 0);
	
	void Awake()
	{
		_transform = transform;
		_transform.position = _capeStartPosition;
	}

	void Start()
	{
		_player = CharacterSpawner.instances.inGamePlayerClone.transform;
		transform.parent = GameObject.Find("FLYMODE").transform;
	}
	
	void OnEnable()
	{
		FlyModeTrigger.OnFlyMode += Fly;
		GameManager.OnResetCharacter += Reset;
	}

	void OnDisable()
	{
		FlyModeTrigger.OnFlyMode -= Fly;
		GameManager.OnResetCharacter -= Reset;
	}
	
	private void Fly(bool canFly)
	{
		_canFly = canFly;
		
		if(_canFly)
		{
			CapeOn();
		}
	}
	
	private void CapeOn()
	{
		StartCoroutine("MoveCape");
	}
	
	private void Reset()
	{
		StopCoroutine("MoveCape");
		
		_transform.position = _capeStartPosition;
	}

	IEnumerator MoveCape()
	{
		while(_canFly)
		{
			_transform.position = _player.position;
			yield return null;
		}	
	}
}
