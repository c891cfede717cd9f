using System;
using UnityEngine;

public class ReverseDirectionTrigger : MonoBehaviour{
    public static event Action OnReverseDirection;

	private PlayerMotor _playerMotor;
    public int newDirection = 1;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start(){
	    // This throws if the player clone has not been spawned before Start runs.
	    _playerMotor = CharacterSpawner.instances.inGamePlayerClone.GetComponent<PlayerMotor>();
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="col">Col.</param>
	private void OnTriggerEnter(Collider col){
		// The event fires only when the player's current direction differs from newDirection, so
		// crossing the trigger again in the same direction does nothing.
		if(col.CompareTag("Player") && _playerMotor.rotDirection != newDirection){
		    if (ReverseDirectionTrigger.OnReverseDirection != null){
		        ReverseDirectionTrigger.OnReverseDirection();
		    }
		}
	}
}
