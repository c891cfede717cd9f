/*
 * Plays a 3D sound on this object when the sibling _CheckDistance trigger reports true. It stops
 * that sound when the trigger reports false or the character is reset.
 */
using UnityEngine;

public class Piranha_3D_Sfx : MonoBehaviour
{   
    public AudioClip _clip;
    private CheckDistance _checkDistance;
    private AudioSource _source;
    
    // Use this for initialization
    private void Awake()
    {
        // Awake runs before OnEnable, so the sibling CheckDistance is found before its event is
        // subscribed. The parent must have a child named _CheckDistance.
        _checkDistance =  transform.parent.FindChild("_CheckDistance").GetComponent<CheckDistance>();
    }

    private void OnEnable()
    {
        _checkDistance.OnPlayerTrigger += PlaySFX;
        GameManager.OnResetCharacter += Reset;
    }

    private void OnDisable()
    {
        _checkDistance.OnPlayerTrigger -= PlaySFX;
        GameManager.OnResetCharacter -= Reset;
    }
    
    private void PlaySFX(bool canPlay)
    {
        if (canPlay)
        {
            _source = AudioManager.Instance.PlaySFX3d(_clip, transform, 1, false);
            _source.minDistance = 80;
            _source.maxDistance = 180;
        }
        else if(_source != null)
        {
            AudioManager.Instance.StopSFX(_source);
        }
    }

    private void Reset()
    {
        if (_source != null)
        {
            AudioManager.Instance.StopSFX(_source);
        }
    }
}
