/*
 * Plays pickup sounds when collect events fire. Medallions always play at a fixed pitch. Blue
 * stones play at a pitch that climbs while they are picked up in quick succession and drops back
 * to the default after a pause. The rising pitch is kept in _pitchRate and the time of the last
 * stone in _collectTime, and both carry over between calls.
 */
using UnityEngine;

public class BlueStoneCollectAudio : MonoBehaviour {
    
    public AudioClip blueStoneCollect;
    public AudioClip medallionCollect;

    private float _collectTime;
    private float _defaultPitch;
    private float _pitchPlayhreshold = 0.6f;
    
    //triple combometer thresholdss;
    private float _triplePitchThreshold = 0.2f;
    private float _tripplePitchIncrease = 0.5f;

    private float _defaultPitchIncrease = 0.1f;
    private float _pitchRate = 1f;
    

    void Awake()
    {
        _defaultPitch = _pitchRate;
    }

    private void OnEnable()
    {
        BlueStoneCollect.OnCollectedBlueStone += CollectBlueStone;
        MedallionCollect.OnCollectedMedallion += CollectMedallion;
    }

    private void OnDisable()
    {
        BlueStoneCollect.OnCollectedBlueStone -= CollectBlueStone;
        MedallionCollect.OnCollectedMedallion -= CollectMedallion;
    }

    private void CollectBlueStone(bool collectTripple)
    {
        if (!collectTripple)
        {
            PlayStepIncrementalFX(false);
        }
        else
        {
            PlayStepIncrementalFX(true);
        }
    }

    private void CollectMedallion()
    {
        AudioManager.Instance.PlaySFX(medallionCollect, SoundType.SFX, 1f, 1f, true);
    }

    /// <summary>
    /// Example starting from the default pitch of 1: single stones picked up 0.3s apart play at
    /// 1.0, 1.1 and 1.2, and any gap of 0.6s or more resets the pitch to 1.0. A triple plays at the
    /// current rate and then adds 0.5 for the next stone. Another triple under 0.2s later keeps
    /// that raised rate, while one between 0.2s and 0.6s later resets it first.
    /// </summary>
    private void PlayStepIncrementalFX(bool trippleCollect)
    {
        if (_collectTime > Time.time - _pitchPlayhreshold)
        {
            if (!trippleCollect)
            {
                _pitchRate += _defaultPitchIncrease;
            }
            else if (trippleCollect && _collectTime < Time.time - _triplePitchThreshold)
            {
                _pitchRate = _defaultPitch;
            }
        }
        else
        {
            _pitchRate = _defaultPitch;
        }
        AudioManager.Instance.PlaySFX(blueStoneCollect, SoundType.SFX, 1f, _pitchRate, true);

        _collectTime = Time.time;

        if (trippleCollect)
        {
            _pitchRate += _tripplePitchIncrease;
        }



    }

}
