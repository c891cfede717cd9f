/*
 * Plays a screen-transition mask: each frame it scales maskObj by curve × (screen width plus a
 * margin) and spins it, one full turn over the run. With rotateDirection true, i counts down from
 * 1 over about a second. GameOut then fires unless the scene is MainMenu_0, Intro or TheEnd, and
 * the object is destroyed. Otherwise i counts up to 1. OnFinishMask fires in both cases, because
 * Destroy takes effect only at the end of the frame.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;

public class MaskCanvas : BaseDialog
{
    public AnimationCurve curve;
    public GameObject maskObj;
    public bool rotateDirection = false; //方向设置，如果是false从黑变透明

    private Transform trans;
    private float creeenWidth;

    public static event Action OnFinishMask;
    public static event Action GameOut;
    void Start()
    {
        trans = maskObj.transform;
        creeenWidth = Screen.width;
        StartCoroutine(Mask());
    }

    IEnumerator Mask()
    {
        if (rotateDirection)
        {
            for (float i = 1; i > 0f; i -= Time.deltaTime)
            {
                CurveChange(i, creeenWidth + 100f);
                yield return 0;
            }
            if ((GameOut != null) && (Application.loadedLevelName != "MainMenu_0") && (Application.loadedLevelName != "Intro") && (Application.loadedLevelName != "TheEnd"))
                GameOut();
            Destroy(gameObject);
        }
        else
        {
            for (float i = 0f; i <= 1; i += Time.deltaTime)
            {
                CurveChange(i, creeenWidth + 200f);
                yield return 0;
            }
        }


        if (OnFinishMask != null)
        {
            OnFinishMask();
        }

    }

    void CurveChange(float i, float size)
    {
        float scale = curve.Evaluate(i);
        trans.localScale = new Vector3(scale, scale, scale) * size;

        trans.localEulerAngles = new Vector3(0, 0, i * 360);
    }
}
