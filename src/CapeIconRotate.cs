/*
 * Bobs the parent object up and down while this renderer is visible to a camera. It hides the
 * renderer while fly mode is on and shows it again on character reset.
 */
using UnityEngine;
using System.Collections;

public class CapeIconRotate : MonoBehaviour
{	
	// Start of the variables
	
	// Private Variables
	private Transform _transform;
	private MeshRenderer _meshRenderer;
	private bool _isVisible;
	private Vector3 _currentPos;
		
	// End of the variables

	void Awake () {
		_transform = transform.parent;
		_meshRenderer = GetComponent<MeshRenderer>();
	}
	
	void OnEnable () {
		FlyModeTrigger.OnFlyMode += DisableMeshRenderer;
		GameManager.OnResetCharacter += EnableMeshRenderer;
	}
	
	void OnDisable () {
		FlyModeTrigger.OnFlyMode -= DisableMeshRenderer;
		GameManager.OnResetCharacter -= EnableMeshRenderer;
	}
	
	void OnBecameVisible () {
		_isVisible = true;
		StartCoroutine("TurnCape");
	}
	
	void OnBecameInvisible () {
		_isVisible = false;
		StopCoroutine("TurnCape");
	}
	
	void Start () {
		_meshRenderer.enabled = true;
		_currentPos = _transform.position;
	}
	
	void DisableMeshRenderer (bool canFly) {
		if(canFly)
		{
			_meshRenderer.enabled = false;
		}
		else
		{
			_meshRenderer.enabled = true;
		}
	}
	
	void EnableMeshRenderer () {
		_meshRenderer.enabled = true;
	}
	
	IEnumerator TurnCape () {
		while(_isVisible)
		{
			// The offset is 0.5·sin(2t) from the position saved in Start: 0.5 units up at t ≈
			// 0.785 s, repeating every π seconds.
			_transform.position = _currentPos + Vector3.up * (Mathf.Sin(Time.time*2) * 0.5f);
			yield return null;
		}
	}
}
