using System;
using UnityEngine;

/// <summary>
/// Blue stone pick-up: adds 1 (3 for a triple) to GameManager.blueStoneCount before raising
/// OnCollectedBlueStone, so the counters read the new total. It counts once and stays hidden, a
/// death included.
/// </summary>
public class BlueStoneCollect : MonoBehaviour
{
	public static event Action<bool> OnCollectedBlueStone;

	public bool tripleCollect;

	private bool _collected;

	private void OnTriggerEnter(Collider col)
	{
		if (_collected || !col.CompareTag("Player")) {
			return;
		}
		_collected = true;
		UnitySingleton<GameManager>.Instance.blueStoneCount += tripleCollect ? 3 : 1;
		Show(false);

		BlueStoneCollectFX fx = GetComponentInChildren<BlueStoneCollectFX>();
		if (fx != null) {
			fx.PlayCollectFX();
		}
		BlueStoneTrailFX trail = GetComponentInChildren<BlueStoneTrailFX>();
		if (trail != null) {
			trail.MoveTrail();
		}

		if (OnCollectedBlueStone != null) {
			OnCollectedBlueStone(tripleCollect);
		}
	}

	/// <summary>
	/// Only the meshes and the trigger go, so the collect effects under this object still play.
	/// </summary>
	private void Show(bool show)
	{
		GetComponent<Collider>().enabled = show;
		foreach (MeshRenderer meshRenderer in GetComponentsInChildren<MeshRenderer>()) {
			meshRenderer.enabled = show;
		}
	}
}
