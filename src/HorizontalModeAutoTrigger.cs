using System;
using UnityEngine;

/// <summary>
/// Ends a climb: returns the player to horizontal mode, running the other way when
/// reverseDirection is set.
/// </summary>
public class HorizontalModeAutoTrigger : MonoBehaviour
{
	public static event Action<bool> OnHorizontalMode;

	public bool reverseDirection;

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player") && OnHorizontalMode != null) {
			OnHorizontalMode(reverseDirection);
		}
	}
}
