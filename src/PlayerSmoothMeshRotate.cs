/*
 * Turns the player's mesh in response to level events by starting the inherited ProcessRotation
 * coroutine. Each call passes an angle, the motor's rotDirection, a duration and a fourth value.
 * Reversal turns 180, entering a climb turns -90, returning to horizontal mode turns 90, and the
 * end of level turns 0 over 0.5 s with 90 as the last argument. Z-jumps turn ±90 depending on the
 * pad state. The _checkedVerticalMode flag pairs the climb turn with the horizontal turn.
 */
using UnityEngine;

public class PlayerSmoothMeshRotate : SmoothMeshRotate
{
	private PlayerMotor _playerMotor;
	private bool _checkedVerticalMode;
	private float _rotationDuration = 0.2f;

	private void Awake()
	{
		_playerMotor = GetComponent<PlayerMotor>();
		// The mesh must sit under a child named MeshTransform; the result is stored in the
		// inherited _meshTransform that the rotations act on.
		_meshTransform = transform.Find("MeshTransform");
	}

	private new void OnEnable()
	{
		ReverseDirectionTrigger.OnReverseDirection += ReverseDirection;
		PlayerMotor.OnClimbUpEnter += ClimbUpDownEnter;
		PlayerMotor.OnClimbDownEnter += ClimbUpDownEnter;
		PlayerState.OnHorizontalMode += HorizontalMode;
		EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
		ZJumpingPad.OnZJumpStartState += ZJumpStartState;
		ZJumpingPad.OnZJumpEndState += ZJumpEndState;
	}

	private new void OnDisable()
	{
		ReverseDirectionTrigger.OnReverseDirection -= ReverseDirection;
		PlayerMotor.OnClimbUpEnter -= ClimbUpDownEnter;
		PlayerMotor.OnClimbDownEnter -= ClimbUpDownEnter;
		PlayerState.OnHorizontalMode -= HorizontalMode;
		EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
		ZJumpingPad.OnZJumpStartState -= ZJumpStartState;
		ZJumpingPad.OnZJumpEndState -= ZJumpEndState;
	}

	public void SmoothRotate()
	{
		StartCoroutine(ProcessRotation(180, _playerMotor.rotDirection, _rotationDuration, 0));
	}

	private void ReverseDirection()
	{
		StartCoroutine(ProcessRotation(180, _playerMotor.rotDirection, _rotationDuration, 0));
	}

	private void ClimbUpDownEnter()
	{
		// Climb-up and climb-down both arrive here, so the flag limits them to one -90 turn until
		// HorizontalMode clears it and turns back 90.
		if (!_checkedVerticalMode) {
			_checkedVerticalMode = true;
			StartCoroutine(ProcessRotation(-90, _playerMotor.rotDirection, _rotationDuration, 0));
		}
	}

	private void HorizontalMode()
	{
		_checkedVerticalMode = false;
		StartCoroutine(ProcessRotation(90, _playerMotor.rotDirection, _rotationDuration, 0));
	}

	private void EndOfLevel()
	{
		StartCoroutine(ProcessRotation(0, _playerMotor.rotDirection, 0.5f, 90));
	}

	private void ZJumpStartState(int state)
	{
		// Start state 1 turns -90 and end state 1 turns +90, so a matching start and end pair
		// cancels out.
		float value = (state == 1) ? -90 : 90;
		StartCoroutine(ProcessRotation(value, _playerMotor.rotDirection, _rotationDuration, 0));
	}

	private void ZJumpEndState(int state)
	{
		float value = (state == 1) ? 90 : -90;
		StartCoroutine(ProcessRotation(value, _playerMotor.rotDirection, _rotationDuration, 0));
	}
}
