using System;
using UnityEngine;

/// <summary>
/// Medallion pick-up: adds 1 to GameManager.medallionCount before raising OnCollectedMedallion. It
/// counts once and stays hidden until the character is reset.
/// </summary>
public class MedallionCollect : MonoBehaviour
{
	public static event Action OnCollectedMedallion;

	private bool _collected;

	private void OnEnable()
	{
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable()
	{
		GameManager.OnResetCharacter -= Reset;
	}

	private void OnTriggerEnter(Collider col)
	{
		if (_collected || !col.CompareTag("Player")) {
			return;
		}
		_collected = true;
		UnitySingleton<GameManager>.Instance.medallionCount++;
		Show(false);

		MedallionCollectFX fx = GetComponentInChildren<MedallionCollectFX>();
		if (fx != null) {
			fx.PlayCollectFX();
		}

		if (OnCollectedMedallion != null) {
			OnCollectedMedallion();
		}
	}

	private void Reset()
	{
		_collected = false;
		Show(true);
	}

	/// <summary>
	/// Only the meshes and the trigger go, so the collect effect under this object still plays.
	/// </summary>
	private void Show(bool show)
	{
		GetComponent<Collider>().enabled = show;
		foreach (MeshRenderer meshRenderer in GetComponentsInChildren<MeshRenderer>()) {
			meshRenderer.enabled = show;
		}
	}
}
