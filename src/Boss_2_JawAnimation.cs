/*
 * Opens the jaw around local z when a projectile is announced, then closes it back to its starting
 * angle. A character reset stops both coroutines and snaps the jaw shut.
 */
using UnityEngine;
using System.Collections;

public class Boss_2_JawAnimation : MonoBehaviour
{
    public Transform jawMain;

    Vector3 _jawStartRotation;
    bool _isClosing;
    float _targetAngle = 36f;
    float _jawAnimateThreshold = 35f;


    void Awake()
    {
        _jawStartRotation = jawMain.localEulerAngles;
    }

    void OnEnable()
    {
        Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile += InstantiateProjectile;
        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile -= InstantiateProjectile;
        GameManager.OnResetCharacter -= Reset;
    }

    void InstantiateProjectile()
    {
        // Clearing _isClosing also ends a CloseJaw loop that is still running, so a new shot
        // reopens the jaw from its current angle.
        _isClosing = false;
        StartCoroutine("OpenJaw");
    }

    IEnumerator OpenJaw()
    {
        while (jawMain.localEulerAngles.z < _jawAnimateThreshold && !_isClosing)
        {
            // The rotation is rebuilt from z alone at 200 degrees per second; starting from 0, the
            // 35 threshold is passed after about 0.18 s.
            jawMain.localRotation = Quaternion.RotateTowards(Quaternion.Euler(0f, 0f, jawMain.localEulerAngles.z), Quaternion.Euler(0f, 0f, _targetAngle), Time.deltaTime * 200f);
            yield return null;
        }
        _isClosing = true;
        StartCoroutine("CloseJaw");
    }

    IEnumerator CloseJaw()
    {
        while (jawMain.localEulerAngles.z > _jawStartRotation.z && _isClosing)
        {
            // Closing runs at 60 degrees per second, so going from 36 back to 0 takes about 0.6 s.
            jawMain.localRotation = Quaternion.RotateTowards(Quaternion.Euler(0f, 0f, jawMain.localEulerAngles.z), Quaternion.Euler(0f, 0f, _jawStartRotation.z), Time.deltaTime * 60f);
            yield return null;
        }

        _isClosing = false;
 
    }

    void Reset()
    {
        StopCoroutine("OpenJaw");
        StopCoroutine("CloseJaw");
        jawMain.localEulerAngles = _jawStartRotation;
    }
}
