/*
 * Raises an X offset event when an object tagged Player enters: toDefault fires
 * OnXOffsetToDefault, otherwise OnChangeXOffset carries newXOffset.
 */
using UnityEngine;

public class XOffsetChangeTrigger : MonoBehaviour 
{
    public bool toDefault;
    public float newXOffset;

    /// <summary>
    /// Static, so one subscriber hears every trigger instance; with no subscribers, entry does
    /// nothing.
    /// </summary>
    public static event System.Action<float> OnChangeXOffset;
    public static event System.Action OnXOffsetToDefault;

    void OnTriggerEnter(Collider col) 
    {
        if (col.CompareTag("Player"))
        {
            if (toDefault)
            {
                if (OnXOffsetToDefault != null) 
                {
                    OnXOffsetToDefault();
                }
            }
            else {
                if (OnChangeXOffset != null)
                {
                    OnChangeXOffset(newXOffset);
                }
            }
        }
    }
}
