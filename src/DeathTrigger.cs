using System;
using UnityEngine;

/// <summary>
/// Kills the player on contact; a player already dead is not killed again, so overlapping
/// triggers take one life.
/// </summary>
public class DeathTrigger : MonoBehaviour
{
	public static event Action OnPlayerIsDead;

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player") && !col.GetComponent<PlayerState>().isDead && OnPlayerIsDead != null) {
			OnPlayerIsDead();
		}
	}
}
