/*
 * Keeps a projector-based shadow pointed in a fixed world direction and switches that direction
 * with the player's climbing mode. Awake caches the projector and its starting near clip plane and
 * orthographic size. Climb events select the vertical angle, while horizontal-mode and
 * character-reset events restore the downward angle. LateUpdate writes the chosen angle as world
 * rotation every frame, so no parent rotation carries over.
 */
using UnityEngine;

public class BlobShadow : MonoBehaviour
{
	/// <summary>
	/// (90,0,0) turns the projector's forward axis from +Z to straight down; the vertical setting
	/// (0,0,0) leaves it facing +Z.
	/// </summary>
	private Vector3 _defaultEulerAngle = new Vector3(90, 0, 0);
	private Vector3 _verticalModeEulerAngle = new Vector3(0, 0, 0);

	private Projector _blobShadowProjector;
	
	private Transform _transform;
	
	private Vector3 _eulerAngle;

	private float _nearClipPlane;
	private float _defaultNearClipPlane;
	
	private float _orthoSize;
	private float _defaultOrtheSize;

	void Awake()
	{
		_transform = transform;
		
		_blobShadowProjector = GetComponent<Projector>();

		_eulerAngle = _defaultEulerAngle;
		// These are captured once here, and every mode handler writes back only these values.
		_defaultNearClipPlane = _blobShadowProjector.nearClipPlane;
		_defaultOrtheSize = _blobShadowProjector.orthographicSize;
	}

	void OnEnable()
	{
		PlayerMotor.OnClimbUpEnter += VerticalMode;
		PlayerMotor.OnClimbDownEnter += VerticalMode;
		PlayerState.OnHorizontalMode += HorizontalMode;
		GameManager.OnResetCharacter += Reset;
	}

	void OnDisable()
	{
		PlayerMotor.OnClimbUpEnter -= VerticalMode;
		PlayerMotor.OnClimbDownEnter -= VerticalMode;
		PlayerState.OnHorizontalMode -= HorizontalMode;
		GameManager.OnResetCharacter -= Reset;
	}
	
	void LateUpdate()
	{
		_transform.eulerAngles = _eulerAngle;
	}
	
	private void SetNearClipPlane(float value)
	{
		_blobShadowProjector.nearClipPlane = value;
	}
	
	private void SetOrthoSize(float value)
	{
		_blobShadowProjector.orthographicSize = value;
	}
	
	private void VerticalMode()
	{
		_eulerAngle = _verticalModeEulerAngle;
		SetOrthoSize(_defaultOrtheSize);
		SetNearClipPlane(_defaultNearClipPlane);
	}

	private void HorizontalMode()
	{
		_eulerAngle = _defaultEulerAngle;
		SetOrthoSize(_defaultOrtheSize);
		SetNearClipPlane(_defaultNearClipPlane);
	}

	private void Reset()
	{
		_eulerAngle = _defaultEulerAngle;
		SetOrthoSize(_defaultOrtheSize);
		SetNearClipPlane(_defaultNearClipPlane);
	}
}
