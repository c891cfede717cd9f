/*
 * On single-core devices narrower than 800 pixels, caps the effect at 5 larger particles.
 */
using UnityEngine;

public class FireBall_QualitySettings : MonoBehaviour
{
	void Awake()
	{
		if (SystemInfo.processorCount == 1 && Screen.width < 800)
		{
			ParticleSystem _particle = GetComponent<ParticleSystem>();
			_particle.maxParticles = 5;
			_particle.startSize = 3f;
		}
	}
}
