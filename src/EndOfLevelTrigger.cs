using System;
using UnityEngine;

/// <summary>
/// Finish line: raises OnEndOfLevel when the player reaches it.
/// </summary>
public class EndOfLevelTrigger : MonoBehaviour
{
	public static event Action OnEndOfLevel;

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player") && OnEndOfLevel != null) {
			OnEndOfLevel();
		}
	}
}
