using System;
using UnityEngine;

/// <summary>
/// Spins its object by rotationSpeed degrees a second and raises OnPlayerEnter when the player
/// enters its trigger.
/// </summary>
public class FreeRotation : MonoBehaviour
{
	public event Action OnPlayerEnter;

	public Vector3 rotationSpeed = new Vector3(0f, 90f, 0f);

	private void Update()
	{
		transform.Rotate(rotationSpeed * Time.deltaTime);
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player") && OnPlayerEnter != null) {
			OnPlayerEnter();
		}
	}
}
