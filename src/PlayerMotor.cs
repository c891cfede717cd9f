using System;
using UnityEngine;

/// <summary>
/// Runs the player along x in rotDirection with gravity through the CharacterController and turns
/// the taps (mouse button 0, as touches arrive) into moves on PlayerState. A tap jumps on the
/// ground; in the air it wall-jumps near a jumping wall, else double-jumps once, else glides for
/// glideTime (a second tap drops). In fly and swim modes a tap lifts the player, who sinks between
/// taps; on a climb it stops or resumes climbing. Nothing moves forward before the run starts,
/// while dead or at the end of the level. rollTime, waitTimeBeforeWallSlide and glideTime count
/// down while their move lasts and are restored afterwards, as PlayerState reads them as timers.
/// </summary>
public class PlayerMotor : MonoBehaviour
{
	public static event Action OnClimbUpEnter;
	public static event Action OnClimbUpExit;
	public static event Action OnClimbDownEnter;
	public static event Action OnClimbDownExit;
	public static event Action<Vector3> OnSwinging;
	public static event Action<bool> OnPullUpEnter;

	public float rollTime = 0.5f;
	/// <summary>
	/// How long after a roll starts a HitForwardBreak in the way breaks.
	/// </summary>
	public float hitForwardTime = 0.5f;
	public float waitTimeBeforeWallSlide = 0.3f;
	public float glideTime = 2f;
	public float doWallJumpThreshold = 1.5f;
	public float jumpingPadVSpeed = 20f;
	public float jumpingPadHSpeed = 15f;
	public float wallJumpVSpeed = 8f;
	public float wallJumpHSpeed = 20f;

	[HideInInspector]
	public CharacterController controller;
	/// <summary>
	/// The forward speed of this frame: 0 before the start, when stopped, climbing or dead.
	/// </summary>
	[HideInInspector]
	public float speed;

	public int rotDirection { get; set; }

	private float _runSpeed = 15f;
	private float _jumpSpeed = 14f;
	private float _gravity = 40f;
	private float _maxFallSpeed = 30f;
	private float _glideFallSpeed = 2f;
	private float _wallSlideSpeed = 3f;
	private float _liftSpeed = 8f;
	private float _floatGravity = 16f;
	private float _climbSpeed = 6f;

	private PlayerState _playerState;
	private DetectCollider _detectCollider;
	private PlayerSFX _playerSFX;
	private PlayerSmoothMeshRotate _meshRotate;
	private Transform _transform;

	private float _rollTimeDefault;
	private float _waitTimeDefault;
	private float _glideTimeDefault;
	private float _hitForwardTimer;
	private float _vSpeed;
	// Forward speed in the air, which pad and wall jumps change until the player lands.
	private float _hSpeed;
	private Vector3 _zJumpForward;
	private float _zJumpSpeed;
	private int _climbDirection;
	private bool _wasGrounded;
	private bool _controlDisabled;
	private bool _startTap;
	private bool _reverseAfterClimb;
	private PlayerState.CharacterState _lastState;

	private void Awake()
	{
		_transform = transform;
		controller = GetComponent<CharacterController>();
		_playerState = GetComponent<PlayerState>();
		_detectCollider = GetComponent<DetectCollider>();
		_playerSFX = GetComponentInChildren<PlayerSFX>();
		_meshRotate = GetComponent<PlayerSmoothMeshRotate>();
		rotDirection = 1;
		_rollTimeDefault = rollTime;
		_waitTimeDefault = waitTimeBeforeWallSlide;
		_glideTimeDefault = glideTime;
		_hSpeed = _runSpeed;
	}

	private void OnEnable()
	{
		GameManager.OnResetCharacter += Reset;
		GameManager.OnStartToRun += StartToRun;
		MutePlayerControl.OnDisableControl += DisableControl;
		ReverseDirectionTrigger.OnReverseDirection += TurnAround;
		HorizontalModeAutoTrigger.OnHorizontalMode += HorizontalAutoMode;
		SwimModeTrigger.OnSwimMode += Swim;
		ZJumpingPad.CurrentForwardVector += ZJumpForward;
		ZJumpingPad.OnZPadJumpStart += ZPadJumpStart;
		ZJumpingPad.OnZPadJumpEnd += ZPadJumpEnd;
	}

	private void OnDisable()
	{
		GameManager.OnResetCharacter -= Reset;
		GameManager.OnStartToRun -= StartToRun;
		MutePlayerControl.OnDisableControl -= DisableControl;
		ReverseDirectionTrigger.OnReverseDirection -= TurnAround;
		HorizontalModeAutoTrigger.OnHorizontalMode -= HorizontalAutoMode;
		SwimModeTrigger.OnSwimMode -= Swim;
		ZJumpingPad.CurrentForwardVector -= ZJumpForward;
		ZJumpingPad.OnZPadJumpStart -= ZPadJumpStart;
		ZJumpingPad.OnZPadJumpEnd -= ZPadJumpEnd;
	}

	private void Update()
	{
		// Nothing moves, and no tap counts, while the game is paused.
		float dt = Time.deltaTime;
		if (dt <= 0) {
			return;
		}
		// The tap that starts the run does not also jump.
		bool tap = Input.GetMouseButtonDown(0) && !_controlDisabled && !_startTap;
		_startTap = false;
		bool grounded = controller.isGrounded;
		float forward = 0f;
		Vector3 sideways = Vector3.zero;

		// Landing after a jump rolls; the roll lasts rollTime and breaks what is ahead.
		if (_playerState.mode == PlayerState.CharacterMode.Horizontal && grounded && !_wasGrounded &&
			_playerState.forceToRoll && _playerState.canRoll) {
			rollTime = _rollTimeDefault;
			_hitForwardTimer = hitForwardTime;
			_playerState.RollToGround();
			_playerSFX.RollSFX();
		}
		// A launch since the last move (a pad) leaves the ground only with this frame's move, so the
		// ground of the last move does not end its state.
		if (!grounded || _vSpeed <= 0) {
			_playerState.UpdateState();
		}
		if (_reverseAfterClimb) {
			_reverseAfterClimb = false;
			ReverseDirection();
		}

		switch (_playerState.mode) {
		case PlayerState.CharacterMode.Horizontal:
			forward = Horizontal(tap, grounded, dt);
			break;
		case PlayerState.CharacterMode.Fly:
		case PlayerState.CharacterMode.Swim:
			forward = _runSpeed;
			Float(tap, dt);
			break;
		case PlayerState.CharacterMode.Vertical:
			Climb(tap);
			break;
		case PlayerState.CharacterMode.ZJumping:
			sideways = _zJumpForward * _zJumpSpeed;
			Fall(dt);
			break;
		case PlayerState.CharacterMode.Dead:
			_vSpeed = 0f;
			break;
		default:
			Fall(dt);
			break;
		}
		PlayStateSFX();

		speed = forward;
		_transform.rotation = Quaternion.Euler(0f, 90f * rotDirection, 0f);
		controller.Move((Vector3.right * rotDirection * forward + Vector3.up * _vSpeed + sideways) * dt);
		if ((controller.isGrounded && _vSpeed < 0) || ((controller.collisionFlags & CollisionFlags.Above) != 0 && _vSpeed > 0)) {
			_vSpeed = controller.isGrounded ? -1f : 0f;
		}
		_wasGrounded = grounded;
	}

	/// <summary>
	/// Runs, jumps, wall-jumps, double-jumps and glides; returns the forward speed.
	/// </summary>
	private float Horizontal(bool tap, bool grounded, float dt)
	{
		PlayerState.CharacterState state = _playerState.state;
		if (grounded && _vSpeed <= 0) {
			_hSpeed = _runSpeed;
			glideTime = _glideTimeDefault;
		}
		rollTime = (state == PlayerState.CharacterState.Rolling) ? Mathf.Max(0f, rollTime - dt) : _rollTimeDefault;
		_hitForwardTimer -= dt;

		if (tap) {
			if (_playerState.canJump && (grounded || (_vSpeed <= 0 && _detectCollider.IsGrounded()))) {
				_vSpeed = _jumpSpeed;
				_playerState.Jump();
				_playerSFX.JumpSFX();
			} else if (_playerState.canWallJump) {
				ReverseDirection();
				_vSpeed = wallJumpVSpeed;
				_hSpeed = wallJumpHSpeed;
				_playerState.WallJump();
				_playerSFX.WallJumpSFX();
			} else if (_playerState.canDoubleJump) {
				_vSpeed = _jumpSpeed;
				_playerState.DoubleJump();
				_playerSFX.DoubleJumpSFX();
			} else if (state == PlayerState.CharacterState.Gliding) {
				_playerState.Falling();
			} else {
				_playerState.Glide();
			}
		}

		state = _playerState.state;
		if (state == PlayerState.CharacterState.OnTheWall) {
			_vSpeed = 0f;
			waitTimeBeforeWallSlide = Mathf.Max(0f, waitTimeBeforeWallSlide - dt);
			return 0f;
		}
		if (state == PlayerState.CharacterState.SlidingOnTheWall) {
			_vSpeed = -_wallSlideSpeed;
			_playerSFX.WallSlide();
			return 0f;
		}
		waitTimeBeforeWallSlide = _waitTimeDefault;

		Fall(dt);
		if (state == PlayerState.CharacterState.Gliding) {
			_vSpeed = Mathf.Max(_vSpeed, -_glideFallSpeed);
			glideTime = Mathf.Max(0f, glideTime - dt);
			if (glideTime == 0) {
				// Out of glide time, Glide turns into Falling.
				_playerState.Glide();
			}
		}
		return (state == PlayerState.CharacterState.Stopping) ? 0f : _hSpeed;
	}

	private void Fall(float dt)
	{
		_vSpeed = Mathf.Max(_vSpeed - _gravity * dt, -_maxFallSpeed);
	}

	/// <summary>
	/// Fly and swim: a tap lifts, and the player sinks slowly between taps.
	/// </summary>
	private void Float(bool tap, float dt)
	{
		bool swim = _playerState.mode == PlayerState.CharacterMode.Swim;
		if (tap) {
			_vSpeed = _liftSpeed;
			if (swim) {
				_playerState.SwimUp();
			} else {
				_playerState.LiftUp();
			}
		}
		_vSpeed = Mathf.Max(_vSpeed - _floatGravity * dt, -_liftSpeed);
		if (_vSpeed < 0) {
			if (swim) {
				_playerState.SwimDown();
			} else {
				_playerState.LiftDown();
			}
		}
	}

	/// <summary>
	/// Climbs up or down the wall until a HorizontalModeAutoTrigger; a tap stops or resumes.
	/// </summary>
	private void Climb(bool tap)
	{
		if (tap && _playerState.isStoppingWhileClimbing) {
			_playerState.KeepOnClimbing();
		} else if (tap) {
			_playerState.StopWhileClimbing();
			_playerSFX.StopWhileClimbing();
		}
		_vSpeed = _playerState.isStoppingWhileClimbing ? 0f : _climbSpeed * _climbDirection;
		if (_vSpeed != 0) {
			_playerSFX.CLimbUpDown();
		}
	}

	private void PlayStateSFX()
	{
		PlayerState.CharacterState state = _playerState.state;
		if (state != _lastState) {
			if (state == PlayerState.CharacterState.Falling) {
				_playerSFX.Fall();
			} else if (state == PlayerState.CharacterState.Sliding) {
				_playerSFX.SlidingOnIceSFX();
			}
			_lastState = state;
		}
	}

	/// <summary>
	/// Turns the player round, mesh included.
	/// </summary>
	public void ReverseDirection()
	{
		rotDirection = -rotDirection;
		_meshRotate.SmoothRotate();
	}

	/// <summary>
	/// Launches the player with the pad's speeds; the pad sets PlayerState itself.
	/// </summary>
	public void PadJump()
	{
		_vSpeed = jumpingPadVSpeed;
		_hSpeed = jumpingPadHSpeed;
	}

	private void OnTriggerEnter(Collider col)
	{
		if (_playerState.mode == PlayerState.CharacterMode.Horizontal) {
			if (col.CompareTag("VerticalModeUpTrigger")) {
				_climbDirection = 1;
				if (OnClimbUpEnter != null) {
					OnClimbUpEnter();
				}
			} else if (col.CompareTag("VerticalModeDownTrigger")) {
				_climbDirection = -1;
				if (OnClimbDownEnter != null) {
					OnClimbDownEnter();
				}
			}
		}
		OnTriggerStay(col);
	}

	/// <summary>
	/// Arms a breakable that is still whole: one ahead while rolling, one below while falling onto it.
	/// </summary>
	private void OnTriggerStay(Collider col)
	{
		BreakableObject breakable = col.GetComponent<BreakableObject>();
		if (((breakable is HitForwardBreak && _hitForwardTimer > 0) ||
			(breakable is HitDownBreak && !controller.isGrounded && controller.velocity.y < 0)) && breakable.boxCollider.enabled) {
			breakable.canHit = true;
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.CompareTag("VerticalModeUpTrigger") && OnClimbUpExit != null) {
			OnClimbUpExit();
		} else if (col.CompareTag("VerticalModeDownTrigger") && OnClimbDownExit != null) {
			OnClimbDownExit();
		}
	}

	private void TurnAround()
	{
		// PlayerSmoothMeshRotate turns the mesh on the same event.
		rotDirection = -rotDirection;
	}

	private void HorizontalAutoMode(bool reverseDirection)
	{
		// Turned a frame later, so the mesh first leaves the wall by the old direction whatever
		// order the handlers of this event run in.
		_vSpeed = 0f;
		_reverseAfterClimb = reverseDirection;
	}

	private void Swim(bool canSwim)
	{
		// Leaving the water is a leap, which PlayerState shows as PadJumping.
		if (!canSwim) {
			_vSpeed = _jumpSpeed;
		}
	}

	private void ZJumpForward(Vector3 forward)
	{
		_zJumpForward = forward.normalized;
	}

	private void ZPadJumpStart(float vSpeed, float hSpeed, bool reverseDirection)
	{
		_vSpeed = vSpeed;
		_zJumpSpeed = hSpeed;
		if (reverseDirection) {
			ReverseDirection();
		}
	}

	private void ZPadJumpEnd(Vector3 position)
	{
		_zJumpSpeed = 0f;
	}

	private void StartToRun()
	{
		_startTap = true;
	}

	private void DisableControl()
	{
		_controlDisabled = true;
	}

	private void Reset()
	{
		_vSpeed = 0f;
		_hSpeed = _runSpeed;
		_zJumpSpeed = 0f;
		_controlDisabled = false;
		rollTime = _rollTimeDefault;
		waitTimeBeforeWallSlide = _waitTimeDefault;
		glideTime = _glideTimeDefault;
	}
}
