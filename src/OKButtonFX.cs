/*
 * Pulses the object with DOTween, scaling it to scaleSize and back again forever.
 */
using UnityEngine;
using DG.Tweening;

public class OKButtonFX : MonoBehaviour {
	private Transform transSelf;
	public float scaleSize = 1.05f;
	public float durationTime = 1f;
	// Use this for initialization
	void Start () {
		transSelf = transform;
		// A loop count of -1 with Yoyo repeats the pulse indefinitely.
		transSelf.DOScale (scaleSize, durationTime).SetEase (Ease.InOutQuad).SetLoops (-1, LoopType.Yoyo);
	}
	

}
