/*
 * Plays the death clip at full volume and normal pitch each time the player-death event fires.
 */
using UnityEngine;

public class DeathSFX : MonoBehaviour
{
    public AudioClip deathSFX;

    private void OnEnable()
    {
        DeathTrigger.OnPlayerIsDead += Death;
    }

    private void OnDisable()
    {
        DeathTrigger.OnPlayerIsDead -= Death;
    }

    private void Death()
    {
        AudioManager.Instance.PlaySFX(deathSFX, SoundType.SFX, 1f, 1f, true);
    }
}
