/*
 * Reports through EyeIsVisible when Unity says this object's renderer enters or leaves any
 * camera's view, passing true or false.
 */
using UnityEngine;
using System;

public class BlackSmokeRightEyeOnVisible : MonoBehaviour
{

    public event Action<bool> EyeIsVisible;

    void OnBecameVisible()
    {
        if (EyeIsVisible != null)
        {
            EyeIsVisible(true);
        }
    }

    void OnBecameInvisible()
    {
        if (EyeIsVisible != null)
        {
            EyeIsVisible(false);
        }
    }
}
