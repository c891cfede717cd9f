/*
 * Shows the particle effect only while the player is in range. The CheckDistance found under
 * "_CheckDistance" three parents up raises true or false, and play, emission and rendering follow
 * that value. Awake and a character reset both switch all three off.
 */
using UnityEngine;

public class FireBallParticleEnabler : MonoBehaviour
{
	CheckDistance 				_checkDistance;
	ParticleSystem				_particle;

	void Awake()
	{
		_checkDistance 	= transform.parent.parent.parent.FindChild("_CheckDistance").GetComponent<CheckDistance>();
		_particle		= GetComponent<ParticleSystem>();
		_particle.Stop();
		_particle.enableEmission 	= false;
		_particle.renderer.enabled	= false;
	}

	void OnEnable()
	{
		_checkDistance.OnPlayerTrigger += PlayerEnter;
		GameManager.OnResetCharacter += Reset;
	}

	void OnDisable()
	{
		_checkDistance.OnPlayerTrigger -= PlayerEnter;
		GameManager.OnResetCharacter -= Reset;
	}

	void PlayerEnter(bool isEnable)
	{
		if (isEnable)	_particle.Play();
		else			_particle.Stop();
		_particle.enableEmission 	= isEnable;
		_particle.renderer.enabled	= isEnable;
	}

	void Reset()
	{
		_particle.Stop();
		_particle.enableEmission 	= false;
		_particle.renderer.enabled	= false;
	}
}
