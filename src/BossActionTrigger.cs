/*
 * Fires static speed and animation events the first time an object tagged Boss enters this
 * trigger, then stays silent until GameManager.OnResetCharacter clears _hasTouched.
 */
using UnityEngine;
using System;

public class BossActionTrigger : MonoBehaviour
{
    public static event Action<bool, float> OnChangeSpeed;

    public static event Action OnChangeAnimation;

    public bool overrideSpeed;
    public bool overrideAnimation;
    public float newSpeed;
    bool _hasTouched;

    void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Boss") && !_hasTouched)
        {
            _hasTouched = true;

            if (OnChangeSpeed != null)
            {
                // Raised on every first touch; listeners receive overrideSpeed to decide whether
                // newSpeed applies.
                OnChangeSpeed(overrideSpeed, newSpeed);
            }

            if (overrideAnimation && OnChangeAnimation != null)
            {
                OnChangeAnimation();
            }
        }
    }

    void Reset()
    {
        _hasTouched = false;
    }

}
