/*
 * Marks the start or end of a slide zone by raising the static OnSliding event, with true or
 * false, when the player enters.
 */
using System;
using UnityEngine;

public class SlidingTrigger : MonoBehaviour{
    public enum TriggerState{
        start,
        end
    }

    public TriggerState slideState;

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="col">Col.</param>
	private void OnTriggerEnter(Collider col){
		if(col.CompareTag("Player")){
            // The enum has only these two values, so each player contact raises one event whenever
            // there is a subscriber.
            if (slideState == TriggerState.start){
                
                if (SlidingTrigger.OnSliding != null){
                    SlidingTrigger.OnSliding(true);
                }
            }
			else if (slideState == TriggerState.end){
                if (SlidingTrigger.OnSliding != null){
                    SlidingTrigger.OnSliding(false);
                }
            }
		}
	}

    public static event Action<bool> OnSliding;
}
