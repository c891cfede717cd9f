/*
 * Turns the left eye toward the player while the boss body is on screen; Boss_2_BodyVisible's
 * static event starts and stops the coroutine.
 */
using UnityEngine;
using System.Collections;

public class Boss_2_Eyes : MonoBehaviour
{
    public Transform leftEyeTransform;
    public bool useConstraint;

    Transform _player;
    bool _isVisible;
    Vector3 _tmpVector;
    float max_X_Angle = 30f;

    void OnEnable()
    {
        Boss_2_BodyVisible.OnBossBodyIsVisible += BodyIsVisible;
    }

    void OnDisable()
    {
        Boss_2_BodyVisible.OnBossBodyIsVisible -= BodyIsVisible;
    }

    void Start()
    {
        _player = CharacterSpawner.instances.inGamePlayerClone.transform;
    }

    void BodyIsVisible(bool state)
    {
        _isVisible = state;
        if (_isVisible)
        { 
            StartCoroutine("LookAtPlayer"); 
        }
        else
        {
            StopCoroutine("LookAtPlayer"); 
        }
    }

    IEnumerator LookAtPlayer()
    {
        while (_isVisible)
        {
            leftEyeTransform.LookAt(_player);
            if (useConstraint)
            {
                _tmpVector = leftEyeTransform.localEulerAngles;
                // Local Euler x lies in 0 to 360; values below 180 are downward pitch and are
                // capped at 30. For example, 50 becomes 30, while 350, which is tilted up by 10,
                // is left alone.
                if (180 - _tmpVector.x > 0)
                {
                    _tmpVector.x = Mathf.Min(_tmpVector.x, max_X_Angle);
                    leftEyeTransform.localEulerAngles = _tmpVector;
                }
            }
            yield return null; 
        }

    }
}
