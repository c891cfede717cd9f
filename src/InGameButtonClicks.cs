/*
 * Shared singleton that plays the button click clip at full volume and pitch.
 */
using UnityEngine;

public class InGameButtonClicks : UnitySingleton<InGameButtonClicks>
{

    public AudioClip _buttonClick;

    public void PlayButtonSfx()
    {
        AudioManager.Instance.PlaySFX(_buttonClick, SoundType.SFX, 1f, 1f, true);
    }

}
