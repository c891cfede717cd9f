/*
 * Raises a static event the first time an object tagged Boss enters this trigger; here,
 * Boss_4_JawAnimation and Boss_4_ShootingFx listen to it. A character reset rearms it.
 */
using UnityEngine;
using System;

public class Boss_4_OpenJawEvent : MonoBehaviour
{
    public static event Action OnInstantiateBossProjectile;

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

            if (OnInstantiateBossProjectile != null)
            {
                OnInstantiateBossProjectile();
            }
        }
    }

    void Reset()
    {
        _hasTouched = false;
    }
}
