using UnityEngine;

/// <summary>
/// Moves its object back and forth between where it starts and that point plus distance, taking
/// time seconds each way; with reverseAnimation it starts from the far end.
/// </summary>
public class FreeMove : MonoBehaviour
{
	public Vector3 distance = new Vector3(0f, -10f, 0f);
	public float time = 2f;
	public bool reverseAnimation;

	private Vector3 _startPosition;
	private float _t;

	private void Awake()
	{
		_startPosition = transform.localPosition;
	}

	private void Update()
	{
		// _t runs 0..2 per round trip; 1 - |_t - 1| goes 0 -> 1 -> 0.
		_t = (_t + Time.deltaTime / time) % 2f;
		float k = 1f - Mathf.Abs(_t - 1f);
		transform.localPosition = _startPosition + distance * (reverseAnimation ? 1f - k : k);
	}
}
