/*
 * Raises a Y offset event when an object tagged Player enters: toDefault fires OnYOffsetToDefault,
 * otherwise OnChangeYOffset carries newYOffset.
 */
using UnityEngine;

public class YOffsetChangeTrigger : MonoBehaviour 
{
    public bool toDefault;
    public float newYOffset;

    /// <summary>
    /// Shared by all instances because they are static; the null checks make entry a no-op without
    /// subscribers.
    /// </summary>
    public static event System.Action<float> OnChangeYOffset;
    public static event System.Action OnYOffsetToDefault;

    void OnTriggerEnter(Collider col) 
    {
        if (col.CompareTag("Player"))
        {
            if (toDefault)
            {
                if (OnYOffsetToDefault != null)
                {
                    OnYOffsetToDefault();
                }
            }
            else
            {
                if (OnChangeYOffset != null)
                {
                    OnChangeYOffset(newYOffset);
                }
            }
        }
    }
}
