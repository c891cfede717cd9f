using System;
using UnityEngine;

/// <summary>
/// Starts fly mode when canFly is set, or ends it when not, as the player passes.
/// </summary>
public class FlyModeTrigger : MonoBehaviour
{
	public static event Action<bool> OnFlyMode;

	public bool canFly = true;

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player") && OnFlyMode != null) {
			OnFlyMode(canFly);
		}
	}
}
