/*
 * Runs the in-game HUD: it slides and fades the buttons, coin total and pause button in or out,
 * runs a 3-2-1 countdown when resuming, and gates pausing. Start plays the entry tween, then
 * either starts the countdown or marks it finished at once. In both paths
 * UGUIManager.FinishCountdown is called and the static isCountDownFinish becomes true, which
 * PauseGame requires. OnEnable and OnDisable add and remove the same five handlers, so events
 * reach the panel only while it is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using Assets.Scripts;
public class GamePanel : BaseDialog
{
    public Transform coinTotal;
    public Transform pauseButton;
    public Transform darkPauseButton;
    public Transform[] button;
    public Transform upPos;
    public Transform downPos;
    public Text numText;
    private bool canNotPause = false;

    /// <summary>
    /// When true, Start skips the countdown whether or not the game was paused.
    /// </summary>
    public static bool isNoCountDown;
    public static bool isCountDownFinish;
    public static Action<bool> TutorialsGamePanel;
    void Start()
    {
        //设置关卡倒计时为false
        isCountDownFinish = false;
        StateTransition(upPos.position, 0.6f, 1, 0.5f, Ease.OutElastic, Ease.OutQuad);
        if (!isNoCountDown)
        {
            if (UnitySingleton<GameManager>.Instance.gameHasPaused)
            {
                numText.gameObject.SetActive(true);
                StartCoroutine(CountDownText());
            }
            else
            {
                isCountDownFinish = true;
                UGUIManager.Instance.FinishCountdown();
            }
        }
        else
        {
            isCountDownFinish = true;
            UGUIManager.Instance.FinishCountdown();
        }
    }

    /// <summary>
    /// Only button[0] and button[1] are animated, so the array needs at least two entries.
    /// SetUpdate(true) makes every tween ignore Time.timeScale, so the HUD animates while the game
    /// is paused. The pause button always fades over 0.1 s instead of alphaDuration.
    /// </summary>
    public void StateTransition(Vector3 pos, float duration, float alphaNum, float alphaDuration, Ease typeMove, Ease typeAlpha)
    {
        for (int i = 0; i < 2; ++i)
        {
            button[i].DOMoveY(pos.y, duration).SetEase(typeMove).SetUpdate(true);
            button[i].GetComponent<Image>().DOFade(alphaNum, alphaDuration).SetEase(typeAlpha).SetUpdate(true);
        }
        coinTotal.GetComponent<CanvasGroup>().DOFade(alphaNum, alphaDuration).SetEase(typeAlpha).SetUpdate(true);
        pauseButton.GetComponent<Image>().DOFade(alphaNum, 0.1f).SetEase(typeAlpha).SetUpdate(true);
    }
    /// <summary>
    /// Timed with realtimeSinceStartup so it runs at time scale 0. The 1.26 s span is split at 0.42
    /// s and 0.84 s. Because of the else-if, "2" and "1" appear on separate frames: if the first
    /// frame already reads 0.9 s, that frame shows "2" and the next shows "1". If the level has not
    /// started, it finishes at once.
    /// </summary>
    private IEnumerator CountDownText()
    {
        float _currentTime = Time.realtimeSinceStartup;
        float _t = 0;
        float _duration = 1.26f;

        float _firstPoint = _duration / 3f;
        float _secondPoint = (_duration / 3f) * 2f;

        bool _printed_2 = false;
        bool _printed_1 = false;

        if (UnitySingleton<GameManager>.Instance.levelHasStarted)
        {
            numText.text = "3";
            while (_t < _duration)
            {
                _t = Time.realtimeSinceStartup - _currentTime;

                if (_t > _firstPoint && !_printed_2)
                {
                    _printed_2 = true;
                    numText.text = "2";
                }
                else if (_t > _secondPoint && !_printed_1)
                {
                    _printed_1 = true;
                    numText.text = "1";
                }

                yield return null;
            }
        }

        UGUIManager.Instance.FinishCountdown();
        numText.gameObject.SetActive(false);
        isCountDownFinish = true;
    }

    /// <summary>
    /// Ignored until the countdown finishes, and after DisablePausePanel has run.
    /// </summary>
    public void PauseGame()
    {
        if (isCountDownFinish && !canNotPause)
        {
            UIInGameInstantiate.instance.PauseOrEnd();
            UnityHelper.Unity_EventStatistics("游戏中点击“暂停”的次数");
            UnityHelper.showPopAD(0);
            if (TutorialsGamePanel != null)
            {
                TutorialsGamePanel(false);
            }
            UnityHelper.Switch = false;
        }
    }

    void Update()
    {
        // Acts like a pause press, without the statistic and the ad, when m_PhoneStatic is
        // non-empty and the SIM type is "CT". Clearing m_PhoneStatic afterwards makes this fire
        // once for each value set.
        if (UnityHelper.m_PhoneStatic != null && UnityHelper.m_PhoneStatic != string.Empty && UnityHelper.Current_SIMCardType == "CT")
        {
            Debug.Log("--------------");
            UIInGameInstantiate.instance.PauseOrEnd();
            if (TutorialsGamePanel != null)
            {
                TutorialsGamePanel(false);
            }
            UnityHelper.Switch = false;
            UnityHelper.m_PhoneStatic = string.Empty;
        }
    }

    public void Forward()
    {
        StateTransition(upPos.position, 0.6f, 1, 0.6f, Ease.OutElastic, Ease.OutQuad);
    }

    void OnEnable()
    {
        UGUIManager.GamePanel += Backward;
        MaskCanvas.GameOut += SwitchTrue;
        DeathTrigger.OnPlayerIsDead += ClosePauseButtonOnDeathType;
        GameManager.OnResetCharacter += OpenPauseButtonOnRunType;
        MutePlayerControl.OnDisableControl += DisablePausePanel;
    }

    void OnDisable()
    {
        UGUIManager.GamePanel -= Backward;
        MaskCanvas.GameOut -= SwitchTrue;
        DeathTrigger.OnPlayerIsDead -= ClosePauseButtonOnDeathType;
        GameManager.OnResetCharacter -= OpenPauseButtonOnRunType;
        MutePlayerControl.OnDisableControl -= DisablePausePanel;
    }

    public void SwitchTrue()
    {
        UnityHelper.Switch = true;
    }

    void ClosePauseButtonOnDeathType()
    {
        pauseButton.gameObject.SetActive(false);
        darkPauseButton.gameObject.SetActive(true);
    }

    void OpenPauseButtonOnRunType()
    {
        pauseButton.gameObject.SetActive(true);
        darkPauseButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reverses the entry tween toward downPos at alpha 0, then calls DestoryObj in the same frame.
    /// </summary>
    public void Backward()
    {
        StateTransition(downPos.position, 0.2f, 0, 0.3f, Ease.InQuart, Ease.InQuad);

        DestoryObj();
    }


    //禁用暂停面板
    void DisablePausePanel()
    {
        // Nothing in this class sets it back to false, so pausing stays blocked for the rest of
        // this panel's life.
        canNotPause = true;
    }


}
