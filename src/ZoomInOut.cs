/*
 * Raises a zoom event when an object tagged Player enters: toDefault fires OnZoomToDefault,
 * otherwise OnZoomInOut carries newZDistance.
 */
using UnityEngine;

public class ZoomInOut : MonoBehaviour 
{
    public bool toDefault;
    public float newZDistance;

    /// <summary>
    /// Static events, so one subscriber covers every instance; nothing fires when none is attached.
    /// </summary>
    public static event System.Action<float> OnZoomInOut;
    public static event System.Action OnZoomToDefault;

    void OnTriggerEnter(Collider col) 
    {
        if (col.CompareTag("Player"))
        {
            if (toDefault)
            {
                if (OnZoomToDefault != null)
                {
                    OnZoomToDefault();
                }
            }
            else
            {
                if (OnZoomInOut != null)
                {
                    OnZoomInOut(newZDistance);
                }
            }
        }
    }
}
