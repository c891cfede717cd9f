/*
 * Drives a particle system from the player's movement mode. Fly and swim trigger events start or
 * stop it, and a character reset stops it. Each frame, the emission rate follows the PlayerState
 * of the spawned player clone.
 */
using UnityEngine;

public class ParticleFX : MonoBehaviour
{
	private ParticleSystem _particleFX;
	private PlayerState _playerState;

	private void Awake()
	{
		_particleFX = gameObject.GetComponent<ParticleSystem>();
	}

	private void Start()
	{
		// Runs after Awake, so CharacterSpawner must already hold the in-game player clone by the
		// time this object starts.
		_playerState = CharacterSpawner.instances.inGamePlayerClone.GetComponent<PlayerState>();
	}

	private void OnEnable()
	{
		FlyModeTrigger.OnFlyMode += EmitParticles;
		SwimModeTrigger.OnSwimMode += EmitParticles;
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable()
	{
		FlyModeTrigger.OnFlyMode -= EmitParticles;
		SwimModeTrigger.OnSwimMode -= EmitParticles;
		GameManager.OnResetCharacter -= Reset;
	}

	private void Update()
	{
		// Only Swim and Fly set a rate. In any other mode the last rate stays; for example, 300
		// after a swim-up stays until playback is stopped.
		if (_playerState.mode == PlayerState.CharacterMode.Swim) {
			if (_playerState.state == PlayerState.CharacterState.SwimUp) {
				_particleFX.emissionRate = 300;
			} else {
				_particleFX.emissionRate = 50;
			}
		} else if (_playerState.mode == PlayerState.CharacterMode.Fly) {
			if (_playerState.state == PlayerState.CharacterState.LiftUp) {
				_particleFX.emissionRate = 100;
			} else {
				_particleFX.emissionRate = 20;
			}
		}
	}

	/// <summary>
	/// Shared by both fly and swim events: true starts playback and false stops it.
	/// </summary>
	private void EmitParticles(bool canFly)
	{
		if (canFly) {
			_particleFX.Play();
		} else {
			_particleFX.Stop();
		}
	}

	private void Reset()
	{
		_particleFX.Stop();
	}
}
