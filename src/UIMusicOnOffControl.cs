/*
 * Music toggle: Start applies the saved "MuteMusic" value, where 0 means on and 1 means muted, and
 * Click flips the state. Each change goes through MusicOnOff, which pauses or resumes music via
 * AudioManager, saves the value, sets the icon alpha and raises OnEnableMusicEvent with the new
 * state.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UIMusicOnOffControl : UIMusicFXLanguageControl {
    Color colorSelf;
    public static event Action<bool> OnEnableMusicEvent;
	// Use this for initialization
	void Start () {
        int saveData = PlayerPrefs.GetInt("MuteMusic", 0);
        colorSelf = Color.white;
        MusicOnOff(saveData);
	}

    bool isEnabelMusic;
    public void Click()
    {
        // isEnabelMusic was already set by MusicOnOff in Start, so with a saved 0 the first click
        // mutes.
        isEnabelMusic = !isEnabelMusic;
        if (isEnabelMusic)
            MusicOnOff(0);
        else
            MusicOnOff(1);
        UnitySingleton<MainMenuSFX>.Instance.PlaySFX();
    }

    /// <summary>
    /// Any value other than 0 counts as muted; muting dims the icon to alpha 0.2 and unmuting
    /// restores alpha 1.
    /// </summary>
    private void MusicOnOff(int date)
    {
        if (date == 0)
        {
            isEnabelMusic = true;
            colorSelf.a = 1;
            imageChange.color = colorSelf;
            UnitySingleton<AudioManager>.Instance.UnPauseMusic();
            PlayerPrefs.SetInt("MuteMusic", 0);
            if(OnEnableMusicEvent != null)
            {
                OnEnableMusicEvent(true);
            }
        }
        else
        {
            isEnabelMusic = false;
            colorSelf.a = 0.2f;
            imageChange.color = colorSelf;
            UnitySingleton<AudioManager>.Instance.PauseMusic();
            PlayerPrefs.SetInt("MuteMusic", 1);
            if(OnEnableMusicEvent != null)
            {
                OnEnableMusicEvent(false);
            }

        }
    }
}
