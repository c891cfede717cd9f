using System;
using UnityEngine;

/// <summary>
/// Starts swim mode when canSwim is set, or ends it when not, as the player passes. Its objects are
/// tagged "SwimModeTrigger", which Bubbles looks for.
/// </summary>
public class SwimModeTrigger : MonoBehaviour
{
	public static event Action<bool> OnSwimMode;

	public bool canSwim = true;

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player") && OnSwimMode != null) {
			OnSwimMode(canSwim);
		}
	}
}
