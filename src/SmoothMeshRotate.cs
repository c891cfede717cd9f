using UnityEngine;
using System.Collections;

/// <summary>
/// Base for a mesh that turns smoothly about the world Y axis. The turn is worked out in world
/// space from the facing at the call, so a parent that snaps round meanwhile does not change where
/// the mesh ends up; a new turn takes over from the end of one still running.
/// </summary>
public class SmoothMeshRotate : MonoBehaviour
{
	protected Transform _meshTransform;

	private Quaternion _targetRotation;
	private int _turnCount;
	private bool _isTurning;

	protected void OnEnable()
	{
		if (_meshTransform != null) {
			_meshTransform.localRotation = Quaternion.identity;
		}
	}

	protected void OnDisable()
	{
		StopAllCoroutines();
		_isTurning = false;
	}

	/// <summary>
	/// Turns the mesh by (angle + x) * direction degrees over duration seconds, e.g. 180 for a
	/// reversal, -90 to face the wall for a climb, or x = 90 to face the camera at the finish.
	/// </summary>
	protected IEnumerator ProcessRotation(float angle, int direction, float duration, float x)
	{
		int turn = ++_turnCount;
		Quaternion from = _meshTransform.rotation;
		Quaternion start = _isTurning ? _targetRotation : from;
		_targetRotation = Quaternion.Euler(0f, (angle + x) * direction, 0f) * start;
		_isTurning = true;

		for (float t = 0; t < duration; t += Time.deltaTime) {
			_meshTransform.rotation = Quaternion.Slerp(from, _targetRotation, t / duration);
			yield return null;
			if (turn != _turnCount) {
				yield break;
			}
		}
		_meshTransform.rotation = _targetRotation;
		_isTurning = false;
	}
}
