/*
 * Plays this object's particle system each time Boss_4_OpenJawEvent fires, and stops it on
 * character reset if it is still playing.
 */
using UnityEngine;

public class Boss_4_ShootingFx : MonoBehaviour {

    ParticleSystem _fx;

    void Awake()
    {
        // This uses GetComponent rather than a child search, so the ParticleSystem must sit on
        // this object.
        _fx = gameObject.GetComponent<ParticleSystem>();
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
        _fx.Play();
    }

    void Reset()
    {
        if (_fx.isPlaying)
        {
            _fx.Stop();
        }
    }
}
