/*
 * Plays boss attack and anger sounds through the AudioManager singleton, and suppresses the anger
 * sound once the level-end event has fired.
 */
using UnityEngine;

public class Boss_1_AnimationEvents : MonoBehaviour 
{
    public AudioClip _bossAttack;
    public AudioClip _bossAnger;

    AudioSource _attackSfxSource;
    AudioSource _angerSfxSource;

    bool _levelIsEnded;

    void OnEnable()
    {
        EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
    }

    void OnDisable()
    {
        EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
    }

    void PlayAttackSFX()
    {
        // A new pitch between 0.85 and 1.0 is drawn on every call.
        float _randomPitch = Random.Range(0.85f, 1.0f);
        // A sound plays only while its cached source is null; shown code never clears either
        // field.
        if (_attackSfxSource == null)
        _attackSfxSource = UnitySingleton<AudioManager>.Instance.PlaySFX(_bossAttack, SoundType.SFX, 1f, _randomPitch);
    }

    void PlayAngerSFX()
    {
        if (!_levelIsEnded && _angerSfxSource == null)
        {
            _angerSfxSource = UnitySingleton<AudioManager>.Instance.PlaySFX(_bossAnger, SoundType.SFX);
        }
    }

    void EndOfLevel()
    {
        _levelIsEnded = true;
    }
}
