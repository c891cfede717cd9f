/*
 * Plays the shooting sound and opens the jaw around local x when Boss_4_OpenJawEvent fires, then
 * closes it to the start angle. A character reset stops both coroutines and restores the jaw.
 */
using UnityEngine;
using System.Collections;

public class Boss_4_JawAnimation : MonoBehaviour
{
    public Transform jawMain;

    public AudioClip bossShooting;

    Vector3 _jawStartRotation;
    bool _isClosing;
    /// <summary>
    /// The threshold is just short of the target, so the opening ends before RotateTowards settles.
    /// </summary>
    float _targetAngle = 15f;
    float _jawAnimateThreshold = 14f;


    void Awake()
    {
        _jawStartRotation = jawMain.localEulerAngles;
    }

    void OnEnable()
    {
        Boss_4_OpenJawEvent.OnInstantiateBossProjectile += InstantiateProjectile;
        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        Boss_4_OpenJawEvent.OnInstantiateBossProjectile -= InstantiateProjectile;
        GameManager.OnResetCharacter -= Reset;
    }

    void InstantiateProjectile()
    {
        // Clearing _isClosing ends a CloseJaw loop that is still running, so a repeat event
        // reopens the jaw from its current angle.
        _isClosing = false;
        UnitySingleton<AudioManager>.Instance.PlaySFX(bossShooting);
        StartCoroutine("OpenJaw");
    }

    IEnumerator OpenJaw()
    {
        while (jawMain.localEulerAngles.x < _jawAnimateThreshold && !_isClosing)
        {
            // The rotation is rebuilt from x alone at 100 degrees per second, taking about 0.14 s
            // to go from 0 to the threshold.
            jawMain.localRotation = Quaternion.RotateTowards(Quaternion.Euler(jawMain.localEulerAngles.x, 0f, 0f), Quaternion.Euler(_targetAngle, 0f, 0f), Time.deltaTime * 100f);
            yield return null;
        }
        _isClosing = true;
        StartCoroutine("CloseJaw");
    }

    IEnumerator CloseJaw()
    {
        while (jawMain.localEulerAngles.x > _jawStartRotation.x && _isClosing)
        {
            // Closing at 50 degrees per second brings 15 back to 0 in about 0.3 s; the loop stops
            // once x is no longer above the start angle.
            jawMain.localRotation = Quaternion.RotateTowards(Quaternion.Euler(jawMain.localEulerAngles.x, 0f, 0f), Quaternion.Euler(_jawStartRotation.x, 0f, 0f), Time.deltaTime * 50f);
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
