/*
 * Plays this object's ParticleSystem on each BlueStoneCollect.OnCollectedBlueStone event,
 * subscribing only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlueStoneCollectGuiFX : MonoBehaviour
{
    private ParticleSystem _particle;

    private void Awake()
    {
        _particle = GetComponent<ParticleSystem>();
    }
	
    private void OnEnable ()
    {
        BlueStoneCollect.OnCollectedBlueStone += PlayFX;
    }

	
    private void OnDisable ()
    {
        BlueStoneCollect.OnCollectedBlueStone -= PlayFX;
    }

    /// <summary>
    /// The tripleCollect flag is ignored, so single and triple collects play the same burst.
    /// </summary>
    private void PlayFX (bool tripleCollect)
    {
        _particle.Play();
    }
}
