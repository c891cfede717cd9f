/*
 * When player control is disabled, plays the closing clip at half volume and starts a music
 * crossfade through the AudioManager.
 */
using UnityEngine;

public class FadeInOutMusicOver : MonoBehaviour {
    
    public AudioClip musicOver;

    private bool _isPlaying;

    private void Awake()
    {
        _isPlaying = false;
    }

    private void OnEnable()
    {
        MutePlayerControl.OnDisableControl += PlayFinishSfx;
    }

    private void OnDisable()
    {
        MutePlayerControl.OnDisableControl -= PlayFinishSfx;
    }

    private void PlayFinishSfx()
    {
        // The flag is cleared only in Awake, so repeated events play this once per component
        // instance.
        if (!_isPlaying)
        {
            _isPlaying = true;
            AudioManager.Instance.PlaySFX(musicOver, SoundType.SFX, 0.5f, 1f, true);
            AudioManager.Instance.CrossFade(false, true, .5f, 1f);
        }
    }
}
