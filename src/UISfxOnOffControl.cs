/*
 * Sound-effects toggle: Start applies the saved "MuteSfx" value, where 0 means on and 1 means
 * muted, and Click flips the state. Each change goes through SfxOnOff, which pauses or resumes
 * effects via AudioManager, saves the value, sets the icon alpha and raises OnEnableSfxEvent with
 * the new state.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UISfxOnOffControl : UIMusicFXLanguageControl {

    Color colorSelf;
    public static event Action<bool> OnEnableSfxEvent;
	// Use this for initialization
    void Start()
    {
        int saveData = PlayerPrefs.GetInt("MuteSfx",0);
        colorSelf = Color.white;
        SfxOnOff(saveData);
    }

    bool isEnabelSfx;
    public void Click()
    {
        // isEnabelSfx was already set by SfxOnOff in Start, so with a saved 0 the first click
        // mutes.
        isEnabelSfx = !isEnabelSfx;
        if (isEnabelSfx)
            SfxOnOff(0);
        else
            SfxOnOff(1);
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
    }

    /// <summary>
    /// Any value other than 0 counts as muted; muting dims the icon to alpha 0.2 and unmuting
    /// restores alpha 1.
    /// </summary>
    private void SfxOnOff(int date)
    {
        if (date == 0)
        {
            isEnabelSfx = true;
            colorSelf.a = 1;
            imageChange.color = colorSelf;
            UnitySingleton<AudioManager>.Instance.UnPauseSFX();
            PlayerPrefs.SetInt("MuteSfx", 0);
            if(OnEnableSfxEvent != null)
            {
                OnEnableSfxEvent(true);
            }
        }
        else
        {
            isEnabelSfx = false;
            colorSelf.a = 0.2f;
            imageChange.color = colorSelf;
            UnitySingleton<AudioManager>.Instance.PauseSFX();
            PlayerPrefs.SetInt("MuteSfx", 1);
            if (OnEnableSfxEvent != null)
            {
                OnEnableSfxEvent(false);
            }
        }
    }
}
