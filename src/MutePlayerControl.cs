using System;
using UnityEngine;

/// <summary>
/// Placed before the finish: takes the taps away from the player by raising OnDisableControl.
/// </summary>
public class MutePlayerControl : MonoBehaviour
{
	public static event Action OnDisableControl;

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player") && OnDisableControl != null) {
			OnDisableControl();
		}
	}
}
