/*
 * Answers ground, wall and trigger queries for a character controller using raycasts and sphere
 * checks. Awake caches the controller height, the two heel children and the layer indices the
 * queries rely on. Start begins a one-second sphere poll only when the scene has any
 * JumpingWall-tagged object, and that poll's flag gates HitTheWall and WallJumpCheckNear.
 * Tag-checking casts store their matching hit in _rayCastHit, which GroundAngle reads right after
 * its own cast.
 */
using UnityEngine;
using System;

public class DetectCollider : MonoBehaviour
{
	
	// colliders
	private CharacterController		_controller;

	// character scripts
	private PlayerState				_playerState;
	private PlayerMotor				_playerMotor;

	// detect collider var
	private RaycastHit				_rayCastHit;
	/// <summary>
	/// Half the controller height; subtracting it from the position gives the feet point used by
	/// the ground checks.
	/// </summary>
	private Vector3					_characterHalfSize;

	// width & height of detect heels ground
	private Transform				_frontHeel;
	private Transform				_backHeel;
	/// <summary>
	/// Heel local height, added to the three-unit jump ray length, e.g. -0.5 gives 2.5.
	/// </summary>
	private float					_heelYPos;

	// movement transform
	private Transform				_transform;

	// wall jump
	private bool					_enableCanWallJump;

	// layers for object
	private int						_defaultLayer;
	private int						_jumpingWallLayer;

	public static event Action<bool> OnEnableMovingPlatform;
	public static event Action<bool> OnEnableInvisibleCollider;

	#region Awake & Start

	void Awake()
	{
		// cache component
		_controller = gameObject.GetComponent<CharacterController>();
		_playerState = gameObject.GetComponent<PlayerState>();
		_playerMotor = gameObject.GetComponent<PlayerMotor>();

		// get transform
		_transform = transform;

		// size for check the ground
		_characterHalfSize = new Vector3(0, (_controller.height) / 2, 0);

		// get front and back heel position on gameObject
		_frontHeel = gameObject.transform.FindChild("frontHeel");
		_backHeel= gameObject.transform.FindChild("backHeel");
		_heelYPos = _backHeel.localPosition.y;

		// layer
		_defaultLayer = LayerMask.NameToLayer("Default");
		_jumpingWallLayer = LayerMask.NameToLayer("JumpingWall");
	}

	void Start()
	{
		// if scene has jumping wall tag, run CheckCanWallJump() repeatyl
		if(GameObject.FindGameObjectsWithTag("JumpingWall").Length > 0)
		{
			float repeatTime = 1.0f;
			InvokeRepeating("CheckCanWallJump", 0.1f, repeatTime);
		}
	}
	#endregion

	#region Casting

	// cast ray with tag defined and with layer defined,
	// return true if cast with tag defined or ray is attached to DetectCollider._rayCastHit
	// otherwise return false
	private bool CastRay(Vector3 rayCenter, Vector3 direction, float rayLength, string tag = "Untagged", int layer = 0)
	{
		bool hit = false;
	
		// The layer argument is an index, turned into a single-bit mask, e.g. 9 becomes 512.
		int layermask = 1 << layer;

		RaycastHit ray;
		if(Physics.Raycast(rayCenter, direction, out ray, rayLength, layermask))
		{
			if(ray.collider.CompareTag(tag))
			{
				hit = true;
				_rayCastHit = ray;
			}
			else
			{
				hit = false;
			}

			Debug.DrawRay(rayCenter, direction * rayLength, Color.green);
		}
		return hit;
	}
	
	private bool CastRayBasic(Vector3 rayCenter, Vector3 direction, float rayLength, int layer = 0)
	{
		bool hit = false;
		
		int layermask = 1 << layer;
		
		if(Physics.Raycast(rayCenter, direction, rayLength, layermask))
		{
			Debug.DrawRay(rayCenter, direction * rayLength);
			hit = true;
		}
		return hit;
	}

	// just check the sphere collider with layer defined
	// return true if collide, otherwise return false
	private bool CheckSphereBasic(Vector3 rayCenter, float sphereRadius, int layer = 0)
	{
		bool hit = false;
		
		int layermask = 1 << layer;
		
		if(Physics.CheckSphere(rayCenter, sphereRadius, layermask))
		{
			hit = true;
		}
		return hit;
	}

	#endregion
	
	#region Other

	public bool CanJumpCheck()
	{
		float rayLength = 2.0f;
		return CastRay(_transform.position, _transform.forward, rayLength, "JumpingWall", _jumpingWallLayer);
	}

	private void CheckCanWallJump()
	{
		// Any jumping-wall collider within 20 units enables the gated wall checks; when none is
		// near, those checks return false without casting.
		float sphereRadius = 20.0f;

		if(CheckSphereBasic(_transform.position, sphereRadius, _jumpingWallLayer))
		{
			if(!_enableCanWallJump)
			{
				_enableCanWallJump = true;
			}
		}
		else if(_enableCanWallJump)
		{
			_enableCanWallJump = false;
		}
	}

	public bool HitTheWall()
	{
		bool result = false;
		if(_enableCanWallJump)
		{
			// E.g. a radius of 0.5 gives a 0.7 unit ray, reaching just past the controller's
			// surface.
			float rayLength = _playerMotor.controller.radius + 0.1f + 0.1f; // radius + 0.1f(own) + skinWidth
			result = CastRay(_transform.position, _transform.forward, rayLength, "JumpingWall", _jumpingWallLayer);
		}
		return result;
	}

	public bool IsGrounded()
	{
		Vector3 feet = _transform.position - _characterHalfSize;
		// The ground rays start at the feet and differ only in length: 0.5 here, 2 for animation,
		// 0.25 for the camera and 10 for CanHitDown.
		return CastRayBasic(feet, -Vector3.up, 0.5f, _defaultLayer);
	}

	public bool IsGroundedForAnimation()
	{
		Vector3 feet = _transform.position - _characterHalfSize;
		return CastRayBasic(feet, -Vector3.up, 2.0f, _defaultLayer);	
	}
	
	public bool IsGroundedForCameraLastYPosition()
	{
		Vector3 feet = _transform.position - _characterHalfSize;
		return CastRayBasic(feet, -Vector3.up, 0.25f, _defaultLayer);	
	}
	
	public bool IsGroundedForJump()
	{
		bool canJump = false;
		Vector3 frontHeelPos = _frontHeel.position;
		Vector3 backHeelPos = _backHeel.position;
		
		float rayLength = 3.0f + _heelYPos;
		
		bool frontHeel = CastRayBasic(frontHeelPos, -Vector3.up, rayLength);
		bool backHeel = CastRayBasic(backHeelPos, -Vector3.up, rayLength);
		// Both heel rays hit any Default-layer collider; only a missing front hit with a present
		// back hit counts, meaning the front heel is past an edge.
		if(!frontHeel && backHeel)
		{
			canJump = true;
		}
		else
		{
			canJump = false;
		}
		return canJump;
	}

	public bool WallJumpCheckNear()
	{
		bool result = false;
		if(_enableCanWallJump)
		{
			float rayLength = _playerMotor.doWallJumpThreshold;
			result = CastRay(_transform.position, _transform.forward, rayLength, "JumpingWall", _jumpingWallLayer);
		}
		return result;
	}

	public bool WallJumpCheckFar()
	{
		float rayLength = 15.0f;
		bool back = CastRay(_transform.position, -_transform.forward, rayLength, "JumpingWall", _jumpingWallLayer);
		Vector3 tempV3 = -_transform.forward + _transform.up;
		tempV3.Normalize();
		bool up = CastRay(_transform.position, tempV3, rayLength, "JumpingWall", _jumpingWallLayer);
		
		bool result = false;
		// Both clauses need up, so the result equals the up cast; the back cast still runs and may
		// set _rayCastHit first.
		if((up && !back) || (up && back))
		{
			result = true;
		}
		
		return result;
	}
	
	public bool CheckForIceGround()
	{
		// Casts from the character's centre, not its feet, and needs the first Default-layer hit
		// to be tagged IceGround.
		return CastRay(_transform.position, -Vector3.up, 2.0f, "IceGround");
	}
	
	public bool CanHitDown()
	{	
		Vector3 feet = _transform.position - _characterHalfSize;
		return CastRayBasic(feet, -Vector3.up, 10, _defaultLayer);
	}
	
	public float GroundAngle()
	{
		float rating = 0;
		if(CastRay(transform.position, -(Vector3.up), 4))
		{
			// Flat ground has its normal at 90 degrees to world right, giving 0. A normal tilted
			// 20 degrees toward +X gives 70, then 20, then 5, and tilting toward -X gives negative
			// values. A miss, or a first hit tagged anything other than Untagged, returns 0.
			float angle = Vector3.Angle(_rayCastHit.normal, Vector3.right);
			angle = 90 - angle;
			rating = angle * 0.25f;
		}
		return rating;
	}
	
	public bool DoPullingUp()
	{
		// Casts along world X with rotDirection as the sign, so that value picks which side is
		// checked.
		return CastRayBasic(_transform.position, (Vector3.right) * _playerMotor.rotDirection, 2.0f, _defaultLayer);
	}
	
	public bool CheckLeftHandle()
	{
		return CheckTheTrigger(_playerState.isClimbingUp, Vector3.left, false);
	}
	
	public bool CheckRightHandle()
	{
		return CheckTheTrigger(_playerState.isClimbingUp, Vector3.right, false);
	}
	
	public bool CheckfLeftGround()
	{
		return CheckTheTrigger(_playerState.isClimbingUp, Vector3.left, true);
	}

	public bool CheckRightGround()
	{
		return CheckTheTrigger(_playerState.isClimbingUp, Vector3.right, true);
	}
	#endregion
	
	#region RopeSwing Triggers

	/// <summary>
	/// Layer index 9 is fixed for the rope triggers; the climbing flag picks the up or down tilted
	/// directions and the trigger tag to look for.
	/// </summary>
	private bool CheckTheTrigger(bool isClimbingUp, Vector3 tempDirection, bool checkForGround = false)
	{
		// make the result false forward
		bool result = false;
		
		// ray parameters
		float rayLength = 12.0f;
		int layer = 9;

		// cache variables
		string groundDirectionText;
		Vector3 groundDirection = Vector3.zero, wallDirection = Vector3.zero;
		
		// ray center for every direction
		Vector3 rayCenterLeft = _transform.position + _transform.right;
		Vector3 rayCenterRight = _transform.position - _transform.right;

		// direcitons
		Vector3 leftUp = -_transform.right + Vector3.up * 0.5f;
		Vector3 rightUp = _transform.right + Vector3.up * 0.5f;
		Vector3 leftDown = -_transform.right - Vector3.up * 0.5f;
		Vector3 rightDown = _transform.right - Vector3.up * 0.5f;
		Vector3 forward = -_transform.right;
		Vector3 back = _transform.right;
		
		// collect result type
		if(isClimbingUp)
		{
			groundDirection = leftUp;
			wallDirection = rightUp;
			
			groundDirectionText = "VerticalModeUpTrigger";
		}
		else
		{
			groundDirection = leftDown;
			wallDirection = rightDown;
			
			groundDirectionText = "VerticalModeDownTrigger";
		}
		
		// do check
		if(!checkForGround)
		{
		    // Only an exact Vector3.left takes this branch; any other direction is treated as
		    // right.
		    if(tempDirection == Vector3.left)
			{
				result = CastRay(rayCenterRight, groundDirection, rayLength, groundDirectionText, layer);
			}
			else
			{
				result = CastRay(rayCenterLeft, wallDirection, rayLength, groundDirectionText, layer);
			}
		}
		else
		{
			// Ground checks cast level along the character's right axis on layer 0 and look for
			// HorizontalModeTrigger instead.
			if(tempDirection == Vector3.left)
			{
				result = CastRay(rayCenterRight, forward, rayLength, "HorizontalModeTrigger", 0);
			}
			else
			{
				result = CastRay(rayCenterLeft, back, rayLength, "HorizontalModeTrigger", 0);
			}
		}

		return result;
	}
	#endregion
}
