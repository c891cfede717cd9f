/*
 * Breakable object that ties the inherited Reset to character resets while enabled; breaking turns
 * off its box collider, hides the collision surface and plays breakSFX.
 */
using UnityEngine;

public class HitForwardBreak : BreakableObject 
{
    void OnEnable() 
    {
        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable() 
    {
        GameManager.OnResetCharacter -= Reset;
    }

    public override void BreakEffects ()
    {
        boxCollider.enabled = false;
        collisionSurface.renderer.enabled = false;

        UnitySingleton<AudioManager>.Instance.PlaySFX(breakSFX, SoundType.SFX, 1.0f, 1.0f, true);
    }
}
