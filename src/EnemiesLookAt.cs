/*
 * Turns the child _Transform toward the player while a CheckDistance reports that the player is
 * near, using a coroutine that the CheckDistance event starts and stops.
 */
using UnityEngine;
using System.Collections;

public class EnemiesLookAt : MonoBehaviour
{
    Transform _player;
    CheckDistance _checkDistance;
    bool _isPlayerNear;
    Transform _movingTransform;

    void Awake()
    {
        // A _CheckDistance sibling under the parent takes priority; otherwise the component is
        // searched for under this object's own _CheckDistance child.
        if (transform.parent.FindChild("_CheckDistance"))
        {
            _checkDistance = transform.parent.FindChild("_CheckDistance").GetComponent<CheckDistance>();
        }
        else
        {
            _checkDistance = transform.FindChild("_CheckDistance").GetComponentInChildren<CheckDistance>();
        }
     
        _movingTransform = transform.FindChild("_Transform");
    }

    void OnEnable()
    {
        _checkDistance.OnPlayerTrigger += PlayerEnter;
    }

    void OnDisable()
    {
        _checkDistance.OnPlayerTrigger -= PlayerEnter;
    }

    void Start()
    {
        _player = CharacterSpawner.instances.inGamePlayerClone.transform;
    }

    void PlayerEnter(bool isPlayerNear)
    {
        _isPlayerNear = isPlayerNear;
        if (_isPlayerNear)
        {
            StartCoroutine("LookAtToPlayer");
        }
        else
        {
            StopCoroutine("LookAtToPlayer");
        }
    }

    IEnumerator LookAtToPlayer()
    {
        // Besides StopCoroutine, the loop also ends on its own when _isPlayerNear turns false.
        while (_isPlayerNear)
        {
            _movingTransform.LookAt(_player);
            yield return null;
        }
    }
}
