/*
 * Shows a key popping in with a sound, then a text, and then hides itself. After 5.5 seconds, or
 * earlier on the first click, keyOn shrinks to zero over 1.5 seconds and the object is
 * deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class KeyLocked : MonoBehaviour, IPointerClickHandler {
    public Transform keyOn;
    public Transform keyText;
    public AudioClip failFX;

    bool isClick;

    int levelIndex;

    void Start() {
        StartCoroutine(BigGateKeyOn());
        if (failFX != null) {
            UnitySingleton<AudioManager>.Instance.PlaySFX(failFX, SoundType.SFX, 1, 1, true);
        }
    }

    /// <summary>
    /// keyOn grows from zero over 1.5 s, then keyText appears and grows over 1 s. The 4 s wait
    /// starts with the text, so GoBack fires 5.5 s in.
    /// </summary>
    IEnumerator BigGateKeyOn() {
        keyOn.DOScale(0, 1.5f).From().SetEase(Ease.OutBack);
        yield return new WaitForSeconds(1.5f);
        keyText.gameObject.SetActive(true);
        keyText.DOScale(0, 1.0f).From().SetEase(Ease.OutBack);
        yield return new WaitForSeconds(4);

        GoBack();
    }

    public void OnPointerClick(PointerEventData data) {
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
