/*
 * Plays the child particle system and sfx each time Boss_3_InstantiateProjectileTrigger raises its
 * static event, which happens only for triggers with riseEnterEvent set.
 */
using UnityEngine;

public class Boss_3_ActionFX : MonoBehaviour
{
    public AudioClip sfx;

    ParticleSystem _particleFX;

    void Awake()
    {
        _particleFX = GetComponentInChildren<ParticleSystem>();
    }

    void OnEnable()
    {
        Boss_3_InstantiateProjectileTrigger.OnInstantiateProjectile += Action;
    }

    void OnDisable()
    {
        Boss_3_InstantiateProjectileTrigger.OnInstantiateProjectile -= Action;
    }

    void Action()
    {
        _particleFX.Play();
        UnitySingleton<AudioManager>.Instance.PlaySFX(sfx);
    }

}
