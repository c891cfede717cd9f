using System;
using UnityEngine;

/// <summary>
/// Trigger on a hazard's "_CheckDistance" child: tells its listeners when the player comes near
/// (true) and goes away again (false).
/// </summary>
public class CheckDistance : MonoBehaviour
{
	public event Action<bool> OnPlayerTrigger;

	protected bool isPlayerNear;

	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player")) {
			SendEvent(true);
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.CompareTag("Player")) {
			SendEvent(false);
		}
	}

	protected void SendEvent(bool near)
	{
		isPlayerNear = near;
		if (OnPlayerTrigger != null) {
			OnPlayerTrigger(near);
		}
	}
}
