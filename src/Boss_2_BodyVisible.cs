/*
 * Broadcasts through a static event whether this renderer has entered or left any camera's view,
 * so listeners hear from every instance.
 */
using UnityEngine;
using System;

public class Boss_2_BodyVisible : MonoBehaviour
{
    public static event Action<bool> OnBossBodyIsVisible;

    void OnBecameVisible()
    {
        if (OnBossBodyIsVisible != null)
        {
            OnBossBodyIsVisible(true);
        }
    }

    void OnBecameInvisible()
    {
        if (OnBossBodyIsVisible != null)
        {
            OnBossBodyIsVisible(false);
        }
    }

}
