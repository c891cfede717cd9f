/*
 * Enlarges the element by scaleMultiply on a click and restores normal scale 0.5 seconds after the
 * last click.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class UIScale : MonoBehaviour,IPointerClickHandler{
	public float scaleMultiply = 1.3f;
	/// <summary>
	/// Counts pending restore coroutines; the scale resets only when this reaches zero, so rapid
	/// clicks extend the enlargement.
	/// </summary>
	private int addNum;
	private RectTransform trans;
	// Use this for initialization
	void Start () {
		trans = GetComponent<RectTransform>();
	}

	public void OnPointerClick(PointerEventData data){
		ScaleDaly ();
		PlayerPrefs.SetString ("DialogType", string.Empty);
	}
	
	private void ScaleDaly(){
		addNum++;
		if (addNum == 1) {
			trans.localScale = Vector3.one * scaleMultiply;
		}
		StartCoroutine (DalyTime ());
	}

	private IEnumerator DalyTime(){
		yield return new WaitForSeconds (0.5f);
		addNum--;
		if (addNum == 0) {
			trans.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Stopping the coroutines would leave addNum stale, so both it and the scale are reset.
	/// </summary>
	void OnDisable(){
		StopAllCoroutines ();
		addNum = 0;
		transform.localScale = Vector3.one;
	}

}
