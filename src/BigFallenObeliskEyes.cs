/*
 * Hides the eyes mesh at load, shows it when the FreeRotation component reports the player
 * entering, and hides it again 0.2 seconds after a character reset. Subscribing in OnEnable and
 * unsubscribing in OnDisable keeps a disabled object off both events.
 */
using UnityEngine;
using System.Collections;

public class BigFallenObeliskEyes : MonoBehaviour
{
	public GameObject eyes;
	FreeRotation _freeRotation;
	MeshRenderer _eyesRenderer;

	void Awake()
	{
		_freeRotation 	= gameObject.GetComponent<FreeRotation>();
		_eyesRenderer	= eyes.GetComponent<MeshRenderer>();
		_eyesRenderer.enabled = false;
	}

	void OnEnable()
	{
		_freeRotation.OnPlayerEnter += PlayerEnter;
		GameManager.OnResetCharacter += Reset;
	}

	void OnDisable()
	{
		_freeRotation.OnPlayerEnter -= PlayerEnter;
		GameManager.OnResetCharacter -= Reset;
	}

	void PlayerEnter()
	{
		_eyesRenderer.enabled = true;
	}

	void Reset()
	{
		StartCoroutine("DisableEyesRenderer");
	}

	IEnumerator DisableEyesRenderer()
	{
		yield return new WaitForSeconds(0.2f);
		_eyesRenderer.enabled = false;
	}
}
