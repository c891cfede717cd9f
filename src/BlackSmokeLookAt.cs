/*
 * Turns this object to face the player every frame while a child renderer reports it is on screen.
 * The child's EyeIsVisible event starts or stops a coroutine, and _isVisible also ends that loop.
 */
using UnityEngine;
using System.Collections;

public class BlackSmokeLookAt : MonoBehaviour
{
    Transform _player;
    Transform _movingTransform;
    BlackSmokeRightEyeOnVisible _bs;

    bool _isVisible;

    void Awake()
    {
        _bs = GetComponentInChildren<BlackSmokeRightEyeOnVisible>();
    }

    void Start()
    {
        _movingTransform = transform;
        _player = CharacterSpawner.instances.inGamePlayerClone.transform;
    }

    void OnEnable()
    {
        _bs.EyeIsVisible += LookAt;
    }

    void OnDisable()
    {
        _bs.EyeIsVisible -= LookAt;
    }

    void LookAt(bool state)
    {
        _isVisible = state;
        if (_isVisible)
        {
            StartCoroutine("LookAtCoroutine");
        }
        else
        {
            // Stopping by name works only because LookAt started the coroutine with the same
            // string.
            StopCoroutine("LookAtCoroutine");
        }
    }

    IEnumerator LookAtCoroutine()
    {
        while (_isVisible)
        {
            _movingTransform.LookAt(_player);
            yield return null;
        }
    }
}
