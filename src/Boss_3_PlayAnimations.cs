/*
 * Loops the Boss_3_Tail_Wing clip and cross-fades to Boss_3_Fail over 0.2 s when BossActionTrigger
 * asks for an animation change. On character reset, it restores the start rotation and the loop.
 */
using UnityEngine;

public class Boss_3_PlayAnimations : MonoBehaviour
{

    Animation _boss3Animation;
    Vector3 _startRotation;

    void Awake()
    {
        _boss3Animation = animation;
        _startRotation = transform.localEulerAngles;
    }

    void OnEnable()
    {
        BossActionTrigger.OnChangeAnimation += AnimationChange;
        GameManager.OnResetCharacter += Reset;
    }

    void OnDisable()
    {
        BossActionTrigger.OnChangeAnimation -= AnimationChange;
        GameManager.OnResetCharacter -= Reset;
    }

    void Start()
    {
        _boss3Animation.Play("Boss_3_Tail_Wing");
    }

    void AnimationChange()
    {
        _boss3Animation.CrossFade("Boss_3_Fail", 0.2f);
    }

    void Reset()
    {
        // Stopping first rewinds the clips, so the loop restarts from its beginning once the
        // rotation is restored.
        _boss3Animation.Stop();
        transform.localEulerAngles = _startRotation;
        _boss3Animation.Play("Boss_3_Tail_Wing");
    }
}
