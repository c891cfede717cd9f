/*
 * Caches this object's ParticleSystem in Awake, and PlayCollectFX plays it on demand.
 */
using UnityEngine;

public class BlueStoneCollectFX : MonoBehaviour
{
    private ParticleSystem _particle;

    private void Awake()
    {
        _particle = GetComponent<ParticleSystem>();
    }

    public void PlayCollectFX ()
    {
        _particle.Play();
    }
}
