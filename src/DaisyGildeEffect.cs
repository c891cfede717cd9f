/*
 * Places a spinning daisy on the player's right hand while the player glides, and hides its child
 * objects one by one over the glide, with a particle burst each time. When the player is not
 * gliding, or after MutePlayerControl disables control, the daisy is parked far away and all
 * objects come back.
 */
using UnityEngine;

public class DaisyGildeEffect : MonoBehaviour
{

    public GameObject[] _objects;

    Transform _hand;
    Transform _rotationTransform;
    Transform _root;

    PlayerState _playerState;

    float _glideTime;
    float _startTime;
    bool _hasStarted;
    int _order;
    Vector3 _defaultPosition = new Vector3(-1000f, 1000f, 0f);
    bool _disableControl;
    float _turnSpeed = 1f;
    ParticleSystem _fx;

    void Awake()
    {
        _rotationTransform = transform.FindChild("_Transform");
        _root = transform;
        _root.position = _defaultPosition;
        _fx = GetComponentInChildren<ParticleSystem>();
    }

    void OnEnable()
    {
        MutePlayerControl.OnDisableControl += DisableControl;
    }

    void OnDisable()
    {
        MutePlayerControl.OnDisableControl -= DisableControl;
    }

    void Start()
    {
        _hand = GameObject.Find("handRight").transform;
        _playerState = CharacterSpawner.instances.inGamePlayerClone.GetComponent<PlayerState>();
        _glideTime = CharacterSpawner.instances.inGamePlayerClone.GetComponent<PlayerMotor>().glideTime;
    }

    /// <summary>
    /// LateUpdate runs after animation, so the hand position read here is the posed one for this
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        if (_playerState.state == PlayerState.CharacterState.Gliding && !_disableControl)
        {
            _root.position = _hand.position;
            RotateDaisy();
            RemoveObjects();
        }
        else
        {
            _root.position = _defaultPosition;
            ResetObjects();
        }
    }

    void RotateDaisy()
    {
        // With _turnSpeed at 1, this is one full turn per second.
        _rotationTransform.Rotate(Vector3.up * Time.deltaTime * 360.0f * _turnSpeed);
    }
 
    void RemoveObjects()
    {
        if (!_hasStarted)
        {
            _hasStarted = true;
            _startTime = Time.time;
        }

        // One object is hidden per eighth of the glide time; for example, a glideTime of 4 hides
        // one every 0.5 s.
        if (Time.time - _startTime > _glideTime / 8)
        {
            _startTime = Time.time;
            _objects[_order].SetActive(false);
            _fx.Play();
            _order++;
        }
    }

    void ResetObjects()
    {
        for (int i = 0; i < _objects.Length; i++)
        {
            _objects[i].SetActive(true);
        }
        _order = 0;
        _startTime = 0;
        _hasStarted = false;
    }

    void DisableControl()
    {
        // Nothing shown clears this flag, so once it is set the daisy stays parked.
        _disableControl = true;
    }
}
