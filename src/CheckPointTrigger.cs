/*
 * Turns a totem into a one-shot checkpoint. Awake pulls the head and feathers into a lowered pose
 * and dims the heart. The first player contact raises static events with the respawn point, starts
 * coroutines that animate the head, wings, feathers and heart glow, and plays a sound. Death and
 * reset events from DeathTrigger and GameManager toggle a flag that blocks activation while the
 * player is dead. The static switch and events are shared by every checkpoint in the scene.
 */
using System;                  // Action
using System.Collections;      // IEnumerator
using UnityEngine;             // standard Unity Stuff

public class CheckPointTrigger : MonoBehaviour{
    /// <summary>
    /// Set to true by any checkpoint once it is reached; nothing in this class clears it.
    /// </summary>
    public static bool ResurrectionPointsSwitch;  // needs for RestartLevelOnDeath

    public Transform reSpawnPoint;
    public GameObject fx;
    public Transform headTransform;
    public Transform leftWing;
    public Transform rightWing;
    public Transform featherRoot;
    public GameObject eyeHeadNormal;
    public GameObject eyeHeadClosed;
    public GameObject eyeBottomNormal;
    public GameObject eyeBottomClosed;
    public GameObject heartGlowObject;
    public AudioClip sfx;
    public AnimationCurve animationCurve;

    /// <summary>
    /// One glow colour per band of ten levels; Awake reads indices 0 to 3, so the array needs at
    /// least four entries.
    /// </summary>
    public Color[] heartDesiredColor = new Color[4];

    /// <summary>
    /// Instance ID of the fx object, sent with OnActivateCheckPoint to identify this checkpoint.
    /// </summary>
    private int _gameObjectId;
    private bool _dead;
	private bool _hasReached;
	private Vector3 _headDesiredPosition;
    private Color _heartStartColor;
    private Color _heartDesiredColor;
    private Transform[] _sortedFeatherChilds;
    /// <summary>
    /// Resting local positions of the 17 feathers; the loops over this array assume featherRoot
    /// yields at least 17 children.
    /// </summary>
    private Vector3[] _featherDesiredPosition = new Vector3[17];


    public static event Action<Vector3, int> CheckPointPosition;
    public static event Action<int> OnActivateCheckPoint;

	/// <summary>
    /// Awake this instance.
	/// </summary>
	private void Awake(){
	    _gameObjectId = fx.GetInstanceID();

        _headDesiredPosition = headTransform.localPosition;
        Vector3 localPosition = _headDesiredPosition;
        // Starts the head at local y 3.6, and MoveHead later animates it from this lowered height.
        localPosition.y = 3.6f;
        headTransform.localPosition = localPosition;

        var featherStartPosition = new Vector3[17];
        _sortedFeatherChilds = featherRoot.GetChildsByName();
        for (int i = 0; i < featherStartPosition.Length; i++){
            _featherDesiredPosition[i] = _sortedFeatherChilds[i].localPosition;
            // Each feather starts 1.8 units back along its own up axis; MoveFeathers adds 1.8
            // times the curve value along that axis to raise it again.
            featherStartPosition[i] = _featherDesiredPosition[i] -  _sortedFeatherChilds[i].up * 1.8f;
            _sortedFeatherChilds[i].localPosition = featherStartPosition[i];
        }

        // Picks the heart colour by level band: levels 1–10 use entry 0, 11–20 entry 1, 21–30
        // entry 2, 31–40 entry 3; any other level leaves the colour at its default.
        if (GameManager.Instance.levelId > 0 && GameManager.Instance.levelId < 11){
            _heartDesiredColor = heartDesiredColor[0];
        }
        else if (GameManager.Instance.levelId > 10 && GameManager.Instance.levelId < 21){
            _heartDesiredColor = heartDesiredColor[1];
        }
        else if (GameManager.Instance.levelId > 20 && GameManager.Instance.levelId < 31){
            _heartDesiredColor = heartDesiredColor[2];
        }
        else if (GameManager.Instance.levelId > 30 && GameManager.Instance.levelId < 41){
            _heartDesiredColor = heartDesiredColor[3];
        }
        // The dim start colour is a fifth of the target on every channel, alpha included; for
        // example (1, 0.5, 0, 1) becomes (0.2, 0.1, 0, 0.2).
        _heartStartColor = _heartDesiredColor * 0.2f;
        heartGlowObject.renderer.material.color = _heartStartColor;

        // The open eyes stay hidden until OpenEyes swaps them with the closed ones on activation.
        eyeHeadNormal.renderer.enabled = false;
        eyeBottomNormal.renderer.enabled = false;
    }

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable(){
		// These subscriptions to static events are paired with OnDisable, so disabled or destroyed
		// totems stop receiving them.
		DeathTrigger.OnPlayerIsDead += PlayerIsDead;
		GameManager.OnResetCharacter += Reset;
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	private void OnDisable(){
		DeathTrigger.OnPlayerIsDead -= PlayerIsDead;
		GameManager.OnResetCharacter -= Reset;
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="col">Col.</param>
	private void OnTriggerEnter (Collider col){
		// _hasReached makes activation one-shot, and _dead ignores contacts between a death and
		// the next GameManager reset.
		if(!_dead && ! _hasReached && col.CompareTag("Player")){
			_hasReached = true;

			var playerDirection = col.GetComponent<PlayerMotor>().rotDirection;

            ResurrectionPointsSwitch = true;
            // The null checks avoid invoking an event that has no subscribers, which would throw.
            if (CheckPointTrigger.CheckPointPosition != null){
                CheckPointTrigger.CheckPointPosition(reSpawnPoint.position, playerDirection);
            }

		    if (CheckPointTrigger.OnActivateCheckPoint != null){
		        CheckPointTrigger.OnActivateCheckPoint(_gameObjectId);
		    }

		    AnimateTotem();
            AudioManager.Instance.PlaySFX(sfx, SoundType.SFX);
		}
	}

    private void AnimateTotem(){
        // Coroutines are started by name, so renaming MoveHead, MoveLeftArm, MoveRightArm or
        // GlowHeart breaks these calls at runtime, not at compile time.
        StartCoroutine("MoveHead");
        StartCoroutine("MoveLeftArm");
        StartCoroutine("MoveRightArm");
        OpenEyes();
        StartCoroutine("GlowHeart");

        // Starts one coroutine per feather; the index doubles as a stagger, so feather i starts
        // 0.02·i seconds later.
        for (int i = 0; i < _featherDesiredPosition.Length; i++){
            StartCoroutine(MoveFeathers(i, _sortedFeatherChilds[i], _featherDesiredPosition[i]));
        }
    }

    /// <summary>
    /// Moves the head.
    /// </summary>
    /// <returns>The head.</returns>
    private IEnumerator MoveHead(){
        var _t = 0f;
        var _speed = 3f;
        var _pos = headTransform.localPosition;
        var _curPos = Vector3.zero;
        var _targ = _pos;
        // At speed 3 the loop runs for about a third of a second; the head's y is its starting y
        // plus the curve value, so the curve alone shapes the rise.
        while (_t < 1f){
            _t += Time.deltaTime * _speed;
            _curPos.y = animationCurve.Evaluate(_t);
            _targ.y = _curPos.y + _pos.y;
            headTransform.localPosition = _targ;
            yield return null;
        }
    }

    /// <summary>
    /// Moves the left arm.
    /// </summary>
    /// <returns>The left arm.</returns>
    private IEnumerator MoveLeftArm(){
        var _t = 0f;
        var _speed = 3f;
        var _rot = leftWing.localEulerAngles;
        var _curAngle = Vector3.zero;
        var _targAngle = _rot;
        while (_t < 1f){
            _t += Time.deltaTime * _speed;
            // The left wing turns by up to −90 degrees about z, scaled by the curve, relative to
            // its angle when the coroutine started.
            _curAngle.z = animationCurve.Evaluate(_t) * -90f;
            _targAngle.z = _curAngle.z + _rot.z;
            leftWing.localEulerAngles = _targAngle;
            yield return null;
        }
    }

    /// <summary>
    /// Moves the right arm.
    /// </summary>
    /// <returns>The right arm.</returns>
    private IEnumerator MoveRightArm()
    {
        // The right wing mirrors the left with +90 degrees but starts 0.1 seconds later.
        yield return new WaitForSeconds(0.1f);
        var _t = 0f;
        var _speed = 3f;
        var _rot = rightWing.localEulerAngles;
        var _curAngle = Vector3.zero;
        var _targAngle = _rot;
        while (_t < 1f){
            _t += Time.deltaTime * _speed;
            _curAngle.z = animationCurve.Evaluate(_t) * 90f;
            _targAngle.z = _curAngle.z + _rot.z;
            rightWing.localEulerAngles = _targAngle;
            yield return null;
        }
    }

    /// <summary>
    /// Opens the eyes.
    /// </summary>
    private void OpenEyes(){
        eyeHeadClosed.renderer.enabled = false;
        eyeBottomClosed.renderer.enabled = false;
        eyeHeadNormal.renderer.enabled = true;
        eyeBottomNormal.renderer.enabled = true;
    }


    /// <summary>
    /// Moves the feathers.
    /// </summary>
    /// <returns>The feathers.</returns>
    private IEnumerator MoveFeathers(int id, Transform feather, Vector3 desiredPos)
    {
        // With 17 feathers, the last one waits 0.32 seconds before moving.
        yield return new WaitForSeconds(0.02f * id);
        var _t = 0f;
        var _speed = 3f;
        var _pos = feather.localPosition;
        var _curPos = Vector3.zero;
        var _targ = Vector3.zero;
        while (_t < 1f){
            _t += Time.deltaTime * _speed;
            // The offset is measured from the feather's position when its wait ended, along its up
            // vector.
            _curPos = animationCurve.Evaluate(_t) * feather.up * 1.8f;
            _targ = _curPos + _pos;
            feather.localPosition = _targ;
            yield return null;
        }
    }

    /// <summary>
    /// Glows the heart.
    /// </summary>
    /// <returns>The heart.</returns>
    private IEnumerator GlowHeart()
    {
        var _t = 0f;
        var _speed = 2f;
        var _newColor = new Color();
        while (_t < 1f){
            // Speed 2 gives about half a second; Color.Lerp clamps t, so an overshoot past 1 on
            // the last frame still lands on the target colour.
            _t += Time.deltaTime * _speed;
            _newColor = Color.Lerp(_heartStartColor, _heartDesiredColor, _t);
            heartGlowObject.renderer.material.color = _newColor;
            yield return null;
        }
    }

	/// <summary>
	/// Players the is dead.
	/// </summary>
	private void PlayerIsDead(){
		_dead = true;
	}

	/// <summary>
	/// Reset this instance.
	/// </summary>
	private void Reset(){
		// Only clears the death flag; _hasReached stays set, so a reached checkpoint does not
		// activate again.
		_dead = false;
	}
}
