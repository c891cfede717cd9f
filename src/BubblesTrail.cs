using UnityEngine;
using System.Collections;

/// <summary>
/// Parks far above the level and follows the player only while swimming.
/// </summary>
public class BubblesTrail : MonoBehaviour
{
	private Transform _transform;
	private Transform _player;

	private bool _canSwim;

	private Vector3 _bubbleStartPosition = new Vector3(0, 9999, 0);
	
	void Awake()
	{
		_transform = transform;
		_transform.position = _bubbleStartPosition;
	}

	void Start()
	{
		// Requires the spawner's Awake to have spawned the hero first; a saved role that none of the
		// spawner's characters is named after leaves inGamePlayerClone unset, and this throws.
		_player = CharacterSpawner.instances.inGamePlayerClone.transform;
	}
	
	void OnEnable()
	{
		SwimModeTrigger.OnSwimMode += Swim;
		GameManager.OnResetCharacter += Reset;
	}

	void OnDisable()
	{
		SwimModeTrigger.OnSwimMode -= Swim;
		GameManager.OnResetCharacter -= Reset;
	}
	
	private void Swim(bool canSwim)
	{
		_canSwim = canSwim;
		
		if(_canSwim)
		{
			CapeOn();
		}
		else
		{
			CapeOff();
		}
	}
	
	private void CapeOn()
	{
		StartCoroutine("MoveCape");
	}

	private void CapeOff()
	{

	}
	
	private void Reset()
	{
		// Stops the follow loop by name, which works only because it was started by name.
		StopCoroutine("MoveCape");
		
		_transform.position = _bubbleStartPosition;
	}

	IEnumerator MoveCape()
	{
		while(_canSwim)
		{
			// Stays half a unit to the player's left.
			_transform.position = _player.position - Vector3.right * 0.5f;
			yield return null;
		}
	}

}
