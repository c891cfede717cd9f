/*
 * Holds the player's movement mode, its finer-grained state and the ability flags that gate
 * actions. Static events from triggers, the motor and the game manager switch modes directly,
 * while action methods called by other scripts set states such as Jump, Roll or Stop. UpdateState
 * re-derives the state only in Horizontal and ZJumping modes, using the CharacterController and
 * DetectCollider probes. Other scripts read mode and state, and the static instances field exposes
 * the last awakened component.
 */
using UnityEngine;
using System.Collections;

public class PlayerState : MonoBehaviour
{
	/// <summary>
	/// In any mode other than Horizontal and ZJumping, UpdateState does nothing, so the state stays
	/// whatever the event handlers last set.
	/// </summary>
	public enum CharacterMode
	{
		Starting,
		Horizontal,
		Vertical,
		Fly,
		Swim,
		Dead,
		ZJumping,
		EndOfLevel,
		PullUp
	}

	/// <summary>
	/// Several states are protected from automatic overwrites: Falling() skips PadJumping and
	/// Swinging, and the per-frame falling check skips Gliding, Swinging and JumpingFromRope.
	/// </summary>
	public enum CharacterState
	{
		Null,
		Starting,
		Running,
		Stopping,
		Rolling,
		Sliding,
		Jumping,
		DoubleJumping,
		WallJumping,
		PadJumping,
		OnTheWall,
		SlidingOnTheWall,
		Falling,
		Gliding,
		Swinging,
		JumpingFromRope,
		ClimbingUp,
		ClimbingDown,
		JumpingLeft,
		JumpingRight,
		StoppingOnTheRope,
		LiftUp,
		LiftDown,
		SwimUp,
		SwimDown,
		Dead,
		ZJumping,
		ZFalling,
		EndOfLevel,
		FinalJump,
        PullingUp
	}

	/// <summary>
	/// Raised by HorizontalMode so listeners such as the mesh rotator can turn back from a climb.
	/// </summary>
	public static event System.Action OnHorizontalMode;

	/// <summary>
	/// Raised by WallJump when the far wall check finds nothing.
	/// </summary>
	public static event System.Action OnCameraToDefault;

	public static PlayerState instances;
	private PlayerMotor _playerMotor;
	private DetectCollider _detectCollider;
	public CharacterState state { get; set; }

	public CharacterMode mode { get; set; }

	public bool isDead { get; private set; }

	public bool isFlying { get; private set; }

	public bool isSwimming { get; private set; }

	public bool canFloat { get; private set; }

	public bool canJump { get; private set; }

	public bool canDoubleJump { get; private set; }

	public bool canWallJump { get; private set; }

	public bool canStop { get; private set; }

	public bool isStopping { get; private set; }

	public bool hittingTheWall { get; private set; }

	/// <summary>
	/// Publicly settable; while true it blocks the grounded switch to Running, and every airborne
	/// update clears it.
	/// </summary>
	public bool isHoldingOn { get; set; }

	public bool isSliding { get; private set; }

	public bool isSwinging { get; private set; }

	public bool canRoll { get; private set; }

	public bool forceToRoll { get; private set; }

	public bool rollToGround { get; private set; }

	public bool isClimbingUp { get; private set; }

	public bool isClimbingDown { get; private set; }

	public bool isStoppingWhileClimbing { get; private set; }

	public bool canJumpWhileClimbing { get; private set; }

	/// <summary>
	/// Twice the motor's roll time, captured once in Awake. RollingEnabler waits half of it, so a
	/// roll re-enables after exactly rollTime seconds; for example, 0.5 is stored as 1.0 and the
	/// wait is 0.5 s.
	/// </summary>
	private float _rollTimeDefault;

	private void Awake()
	{
		instances = this;
		// Requires PlayerMotor and DetectCollider on the same object; rollTime is read from the
		// motor just below.
		_playerMotor = GetComponent<PlayerMotor>();
		_detectCollider = GetComponent<DetectCollider>();
		canJump = true;
		canStop = true;
		canRoll = true;
		forceToRoll = true;
		mode = CharacterMode.Starting;
		_rollTimeDefault = _playerMotor.rollTime * 2;
	}

	private void OnEnable()
	{
		PlayerMotor.OnSwinging += Swing;
		PlayerMotor.OnClimbUpEnter += ClimbUpEnter;
		PlayerMotor.OnClimbUpExit += ClimbUpExit;
		PlayerMotor.OnClimbDownEnter += ClimbDownEnter;
		PlayerMotor.OnClimbDownExit += ClimbDownExit;
		PlayerMotor.OnPullUpEnter += PullUp;
		HorizontalModeAutoTrigger.OnHorizontalMode += HorizontalAutoMode;
		SlidingTrigger.OnSliding += Slide;
		FlyModeTrigger.OnFlyMode += Fly;
		SwimModeTrigger.OnSwimMode += Swim;
		DeathTrigger.OnPlayerIsDead += Dead;
		GameManager.OnResetCharacter += Reset;
		GameManager.OnStartToRun += StartToRun;
		ZJumpingPad.OnZPadJumpStart += ZPadJumpStart;
		ZJumpingPad.OnZPadJumpEnd += ZPadJumpEnd;
		EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
		MutePlayerControl.OnDisableControl += MuteControl;
	}

	private void OnDisable()
	{
		PlayerMotor.OnSwinging -= Swing;
		PlayerMotor.OnClimbUpEnter -= ClimbUpEnter;
		PlayerMotor.OnClimbUpExit -= ClimbUpExit;
		PlayerMotor.OnClimbDownEnter -= ClimbDownEnter;
		PlayerMotor.OnClimbDownExit -= ClimbDownExit;
		PlayerMotor.OnPullUpEnter -= PullUp;
		HorizontalModeAutoTrigger.OnHorizontalMode -= HorizontalAutoMode;
		SlidingTrigger.OnSliding -= Slide;
		FlyModeTrigger.OnFlyMode -= Fly;
		SwimModeTrigger.OnSwimMode -= Swim;
		DeathTrigger.OnPlayerIsDead -= Dead;
		GameManager.OnResetCharacter -= Reset;
		GameManager.OnStartToRun -= StartToRun;
		ZJumpingPad.OnZPadJumpStart -= ZPadJumpStart;
		ZJumpingPad.OnZPadJumpEnd -= ZPadJumpEnd;
		EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
		MutePlayerControl.OnDisableControl -= MuteControl;
	}

	private void Start()
	{
		// The state stays Starting until GameManager.OnStartToRun switches to Horizontal and
		// Running.
		state = CharacterState.Starting;
	}

	public void UpdateState()
	{
		switch (mode) {
		case CharacterMode.Horizontal:
			ProcessHorizontalState();
			break;
		case CharacterMode.ZJumping:
			ProcessZJumpingState();
			break;
		}
	}
	
	private void ProcessHorizontalState()
	{
		// Touching ground ends the double-jump chance; leaving the ground releases the hold.
		if (_playerMotor.controller.isGrounded) {
			canDoubleJump = false;
			canWallJump = false;
		} else if (!_playerMotor.controller.isGrounded) {
			isHoldingOn = false;
		}

		hittingTheWall = _detectCollider.HitTheWall();
		// A wall jump is allowed when a wall is touched now or when the near probe finds one.
		canWallJump = hittingTheWall ? true : _detectCollider.WallJumpCheckNear();

		// isStopping survives on the ground only while the state is Stopping.
		if (_playerMotor.controller.isGrounded && state != CharacterState.Stopping) {
			isStopping = false;
		}

		if (_playerMotor.controller.isGrounded) {
			// A wall or side collision while grounded forces Stopping, unless the player is dead
			// or the isStone preference is 1.
			if (hittingTheWall || ((_playerMotor.controller.collisionFlags & CollisionFlags.Sides) != 0)) {
                if (!isDead && PlayerPrefs.GetInt("isStone") != 1)   //添加判断别人盖了石头，则不能暂停
                {
                    isStopping = true;
                    state = CharacterState.Stopping;
                }
			}
		}

		if (_playerMotor.controller.isGrounded) {
			// Order matters: ordinary grounded states become Running and stop forcing rolls;
			// sliding wins next. With rollTime 0, a grounded Rolling, Stopping or held state falls
			// back to Running.
			if (state != CharacterState.Rolling && state != CharacterState.Stopping && !isSliding && !isHoldingOn && !isDead) {
				state = CharacterState.Running;
				forceToRoll = false;
			} else if (isSliding) {
				state = CharacterState.Sliding;
			} else if (_playerMotor.rollTime == 0 && !isDead) {
				state = CharacterState.Running;
			}
		}

		// Descending with either ground check failing means Falling, unless the jump probe, a
		// wall, a roll to ground, gliding, swinging, a rope jump or death says otherwise.
		if (_playerMotor.controller.velocity.y < 0) {
			if (!_playerMotor.controller.isGrounded || !_detectCollider.IsGrounded()) {
				if (!_detectCollider.IsGroundedForJump() && !hittingTheWall &&
					!rollToGround && state != CharacterState.Gliding && state != CharacterState.Swinging &&
					state != CharacterState.JumpingFromRope && !isDead) {
					state = CharacterState.Falling;
				}
			}
		}

		// A stop over an edge turns into a fall once DetectCollider loses the ground.
		if (state == CharacterState.Stopping) {
			if (_playerMotor.controller.velocity.y < 0 && !_detectCollider.IsGrounded() && !isDead) {
				state = CharacterState.Falling;
			}
		}

		// Runs last, so wall contact in the air overrides any Falling set above. A rising jump is
		// exempt. The player is OnTheWall while wait time remains or while gliding, and
		// SlidingOnTheWall after that.
		if (hittingTheWall && !_playerMotor.controller.isGrounded) {
			if (state != CharacterState.Jumping || _playerMotor.controller.velocity.y < 0) {
				if (_playerMotor.waitTimeBeforeWallSlide > 0 || state == CharacterState.Gliding) {
					state = CharacterState.OnTheWall;
				} else if (_playerMotor.waitTimeBeforeWallSlide <= 0) {
					state = CharacterState.SlidingOnTheWall;
				}
			}
		}
	}

	private void ProcessZJumpingState()
	{
		// Chosen by vertical velocity alone; zero velocity counts as rising.
		if (_playerMotor.controller.velocity.y < 0) {
			state = CharacterState.ZFalling;
		} else {
			state = CharacterState.ZJumping;
		}
	}

	private void Dead()
	{
		// isDead stays true until ResetCharacterState clears it two frames after a reset.
		isDead = true;
		mode = CharacterMode.Dead;
		state = CharacterState.Dead;
	}

	private void EndOfLevel()
	{
		canStop = true;
		mode = CharacterMode.EndOfLevel;
		state = CharacterState.EndOfLevel;
	}

	public void FinalJump()
	{
		state = CharacterState.FinalJump;
	}

	private void MuteControl()
	{
		canStop = false;
		// The checks run in sequence, so the second wins: a grounded glide becomes Falling and
		// then Running, and an airborne Stopping also ends as Running.
		if (!_playerMotor.controller.isGrounded || state == CharacterState.Gliding) {
			state = CharacterState.Falling;
		}
		if (_playerMotor.controller.isGrounded || state == CharacterState.Stopping) {
			state = CharacterState.Running;
		}
	}

	/// <summary>
	/// Always enters fly mode; the bool overload also handles FlyModeTrigger, where false returns
	/// to Horizontal mode in Falling.
	/// </summary>
	public void Fly()
	{
		Fly(true);
	}

	private void Fly(bool canFly)
	{
		if (canFly) {
			isFlying = true;
			mode = CharacterMode.Fly;
			state = CharacterState.LiftDown;
		} else {
			isFlying = false;
			mode = CharacterMode.Horizontal;
			state = CharacterState.Falling;
		}
	}

	public void LiftDown()
	{
		state = CharacterState.LiftDown;
	}

	public void LiftUp()
	{
		canFloat = true;
		state = CharacterState.LiftUp;
	}

	public void DoubleJump()
	{
		state = CharacterState.DoubleJumping;
		canDoubleJump = false;
	}

	public void Falling()
	{
		if (state == CharacterState.PadJumping || state == CharacterState.Swinging) {
			return;
		}
		state = CharacterState.Falling;
	}

	public void Glide()
	{
		if (hittingTheWall || state == CharacterState.PadJumping || state == CharacterState.Swinging) {
			return;
		}
		// Once glideTime is used up, Glide falls back to Falling(), which keeps its own PadJumping
		// and Swinging guards.
		if (_playerMotor.glideTime > 0) {
			state = CharacterState.Gliding;
		} else {
			Falling();
		}
	}

	public void HorizontalMode()
	{
		mode = CharacterMode.Horizontal;

		if (OnHorizontalMode != null) {
			OnHorizontalMode();
		}
	}

	private void HorizontalAutoMode(bool reverseDirection)
	{
		HorizontalMode();
	}

	public void Jump()
	{
		state = CharacterState.Jumping;
		canDoubleJump = true;
		forceToRoll = true;

		if (isStopping) {
			isStopping = false;
		}
	}

	public void JumpFromSwingingRope()
	{
		state = CharacterState.JumpingFromRope;
		canDoubleJump = true;
		isSwinging = false;
	}

	public void PadJump()
	{
		mode = CharacterMode.Horizontal;
		state = CharacterState.PadJumping;
		forceToRoll = true;
	}

	private void Reset()
	{
		// The work runs as a coroutine so part of the reset can wait for frames.
		StartCoroutine(ResetCharacterState());
	}

	/// <summary>
	/// Flags clear at once. isDead, mode and state change only after two yielded frames, and during
	/// those frames the mode is still Dead, so UpdateState leaves the state alone.
	/// </summary>
	private IEnumerator ResetCharacterState()
	{
		isSliding = false;
		isSwinging = false;
		canStop = true;
		int waitFrameCount = 2;
		for (int i = 0; i < waitFrameCount; i++) {
			yield return null;
		}
		isDead = false;
		mode = CharacterMode.Horizontal;
		state = CharacterState.Falling;
	}

	public void Roll()
	{
		// canRoll stays false until RollingEnabler restores it. With rollTime 0 the state is not
		// set to Rolling, but the timer still runs.
		canRoll = false;

		if (_playerMotor.rollTime != 0) {
			state = CharacterState.Rolling;
		}

		if (isStopping) {
			isStopping = false;
		}

		StartCoroutine(RollingEnabler(_rollTimeDefault));
	}

	public void RollToGround()
	{
		forceToRoll = false;
		// While true, rollToGround suppresses the per-frame falling check until RollingEnabler
		// clears it.
		rollToGround = true;
		Roll();
	}

	private IEnumerator RollingEnabler(float rollTime)
	{
		yield return new WaitForSeconds(rollTime / 2);
		canRoll = true;
		rollToGround = false;
	}

	public void Slide(bool currentState)
	{
		// Sliding disables double jump and stopping, and ending the slide re-enables both. Off the
		// ground, only isSliding is set, and the next grounded update turns it into Sliding.
		canDoubleJump = !currentState;
		canStop = !currentState;

		if (currentState) {
			isSliding = true;
			if (_playerMotor.controller.isGrounded || _detectCollider.IsGrounded()) {
				state = CharacterState.Sliding;
			}
		} else {
			isSliding = false;
		}
	}

	private void StartToRun()
	{
		mode = CharacterMode.Horizontal;
		state = CharacterState.Running;
	}

	public void Stop()
	{
		// Toggles Running and Stopping; any other state, a roll or death leaves everything
		// unchanged.
		if (state == CharacterState.Rolling || isDead) {
			return;
		}
		if (state == CharacterState.Running && !isStopping) {
			isStopping = true;
			state = CharacterState.Stopping;
		} else if (state == CharacterState.Stopping && isStopping) {
			isStopping = false;
			state = CharacterState.Running;
		}
	}

	private void Swing(Vector3 ropePosition)
	{
		state = CharacterState.Swinging;
		canDoubleJump = false;
		isSwinging = true;
	}

	public void WallJump()
	{
		// The state changes only in the air, but the camera reset is checked on every call.
		if (!_playerMotor.controller.isGrounded) {
			state = CharacterState.WallJumping;
			hittingTheWall = false;
			canDoubleJump = false;
		}

		if (!_detectCollider.WallJumpCheckFar() && OnCameraToDefault != null) {
			OnCameraToDefault();
		}
	}

	private void ZPadJumpEnd(Vector3 position)
	{
		mode = CharacterMode.Horizontal;
		state = CharacterState.Falling;
	}

	private void ZPadJumpStart(float vSpeed, float hSpeed, bool reverseDirection)
	{
		mode = CharacterMode.ZJumping;
		state = CharacterState.ZJumping;
	}

	private void PullUp(bool enable)
	{
		if (!isDead) {
            // A pad jump ignores pull-up events entirely, whether they enable or end the pull-up.
            if (state == CharacterState.PadJumping)
            {
                return;
            }

			if (enable) {
				mode = CharacterMode.PullUp;
				state = CharacterState.PullingUp;
			} else {
				mode = CharacterMode.Horizontal;
				state = CharacterState.Running;
			}
		}
	}

	public void Swim()
	{
		Swim(true);
	}

	private void Swim(bool canSwim)
	{
		if (canSwim) {
			isSwimming = true;
			mode = CharacterMode.Swim;
			state = CharacterState.SwimDown;
		} else {
			isSwimming = false;
			mode = CharacterMode.Horizontal;
			// Leaving swim uses PadJumping, which Falling() and Glide() do not override, so the
			// exit is not cut short by those calls.
			state = CharacterState.PadJumping;
		}
	}

	public void SwimDown()
	{
		state = CharacterState.SwimDown;
	}

	public void SwimUp()
	{
		canFloat = true;
		state = CharacterState.SwimUp;
	}

	public void ClimbDownEnter()
	{
		// Both climb directions share Vertical mode; the enter and exit flags are kept separately
		// per direction.
		if (mode != CharacterMode.Vertical) {
			mode = CharacterMode.Vertical;
		}
		isClimbingDown = true;
		canJumpWhileClimbing = true;
		state = CharacterState.ClimbingDown;
	}

	public void ClimbDownExit()
	{
		isClimbingDown = false;
	}

	public void ClimbUpEnter()
	{
		if (mode != CharacterMode.Vertical) {
			mode = CharacterMode.Vertical;
		}
		isClimbingUp = true;
		canJumpWhileClimbing = true;
		state = CharacterState.ClimbingUp;
	}

	public void ClimbUpExit()
	{
		isClimbingUp = false;
	}

	public void JumpLeft()
	{
		state = CharacterState.JumpingLeft;
		// A sideways jump consumes the climbing jump, which only the next climb enter restores.
		canJumpWhileClimbing = false;
		isStoppingWhileClimbing = false;
	}

	public void JumpRight()
	{
		state = CharacterState.JumpingRight;
		canJumpWhileClimbing = false;
		isStoppingWhileClimbing = false;
	}

	public void KeepOnClimbing()
	{
		isStoppingWhileClimbing = false;
		// Up is preferred when both flags are set; if neither is set, the state is left unchanged.
		if (isClimbingUp) {
			state = CharacterState.ClimbingUp;
		} else if (isClimbingDown) {
			state = CharacterState.ClimbingDown;
		}
	}

	public void StopWhileClimbing()
	{
		isStoppingWhileClimbing = true;
		state = CharacterState.StoppingOnTheRope;
	}
}
