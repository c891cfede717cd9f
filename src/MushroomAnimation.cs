using UnityEngine;
using System.Collections;

/// <summary>
/// Bounce of a jump pad's "_Mushroom" (its own child or a sibling): plays the animation found
/// under it, or squashes and restores its scale when it has none.
/// </summary>
public class MushroomAnimation : MonoBehaviour
{
	private Transform _mushroom;
	private Animation _animation;
	private Vector3 _scale;

	private void Awake()
	{
		_mushroom = transform.Find("_Mushroom");
		if (_mushroom == null && transform.parent != null) {
			_mushroom = transform.parent.Find("_Mushroom");
		}
		if (_mushroom == null) {
			_mushroom = transform;
		}
		_animation = _mushroom.GetComponentInChildren<Animation>();
		_scale = _mushroom.localScale;
	}

	public void PlayMushroomAnimation()
	{
		if (_animation != null) {
			_animation.Stop();
			_animation.Play();
		} else {
			StopAllCoroutines();
			StartCoroutine(Squash());
		}
	}

	private IEnumerator Squash()
	{
		float duration = 0.3f;
		for (float t = 0; t < duration; t += Time.deltaTime) {
			_mushroom.localScale = new Vector3(_scale.x, _scale.y * (0.6f + 0.4f * t / duration), _scale.z);
			yield return null;
		}
		_mushroom.localScale = _scale;
	}
}
