/*
 * Celebrates a chapter unlock. On start it plays a sound, works out the chapter from saved unlock
 * flags and writes a Chinese or English message into keyText. It then runs a pop-in, wait and
 * shrink-away sequence, with an optional glow that pulses until the object is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KeyOn : MonoBehaviour, IPointerClickHandler {

    public Transform keyOn;
    public Transform keyLight;
    public Text keyText;
    public AudioClip winFX;

    bool isClick;

    int levelIndex;

    void Start() {
       
        StartCoroutine(BigGateKeyOn());
        if (winFX != null) {
            UnitySingleton<AudioManager>.Instance.PlaySFX(winFX, SoundType.SFX, 1, 1, true);
        }

        // Counts the unlock flags of levels 1 to 40, plus one for the first level. Five levels
        // make a chapter: 11 gives (11-1)/5 = 2, so chapter 3.
        int levels = 1;
        for (int i = 1; i < 41; i++) {
            levels += PlayerPrefs.GetInt("Level_" + i.ToString() + "_Unlock", 0);
        }
        int currentChapter = (levels - 1) / 5 + 1;
        string chapter = currentChapter.ToString();
        if (UILocalization.instance.currentLanguage == "zh_cn")
        {
            keyText.text = "恭喜您解锁第<Color=Yellow>  " + chapter + " </Color> 章的世界！";
        }
        else
        {
            keyText.text = "Congratulations  unlocking  Chapter  <Color=Yellow>" + chapter + " </Color>!";
        }
    }

    IEnumerator BigGateKeyOn() {
        keyOn.DOScale(0, 1.5f).From().SetEase(Ease.OutBack);
        if (keyLight != null) {
            // A loop count of -1 means endless: the image alpha swings between its start value and
            // 0.5 every 1.5 seconds until the object goes away.
            keyLight.GetComponent<Image>().DOFade(0.5f, 1.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
        }
        yield return new WaitForSeconds(1.5f);
        keyText.gameObject.SetActive(true);
        keyText.transform.DOScale(0, 1.0f).From().SetEase(Ease.OutBack);
        yield return new WaitForSeconds(4);

        GoBack();
    }

    public void OnPointerClick(PointerEventData data) {
        // Only the first click shrinks the key. Once NoActive deactivates the object, Unity stops
        // the coroutine, so a click at 1 s ends everything by 2.5 s.
        if (!isClick) {
            isClick = true;
            GoBack();
        }
    }

    void GoBack() {
        keyOn.DOScale(0, 1.5f).SetEase(Ease.InQuad).OnComplete(NoActive);
    }

    void NoActive() {
        transform.gameObject.SetActive(false);
    }

}
