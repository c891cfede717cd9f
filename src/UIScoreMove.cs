/*
 * Animates the blue and red coin counters in response to static events from BlueCoinCounter,
 * MedallionCoinCounter and PlayerIncrease. Red coins slide between two marker positions, and
 * either coin can shake with a particle burst. Handlers are hooked in OnEnable and unhooked in
 * OnDisable, so a disabled instance ignores the events and leaves no stale delegates behind.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UIScoreMove : MonoBehaviour {
    public Transform blueCoinTrans;
    public Transform redCoinTrans;

    /// <summary>
    /// Slide targets for CoinMove: index 0 is the moved-out x and index 1 the back x, so at least
    /// two entries are needed.
    /// </summary>
    public Transform[] blueCoinPos;

    public ParticleSystem blueParticle;
    public ParticleSystem redParticle;

	void Start () {
        
	}

    void BlueMove() {

    }

    void BlueCoinMoveBack() {
       
    }

    public void BlueConiShake() {
        blueParticle.Play();

        // A z-axis punch of 4.3 degrees with 10 vibrations over 0.5 s is kept alive. When it ends,
        // the coin is turned back to zero rotation over another 0.5 s.
        blueCoinTrans.DOPunchRotation(new Vector3(0,0,4.3f), 0.5f, 10, 0.5f).SetAutoKill(false).OnComplete(() => {
            RotateToZero(blueCoinTrans);
        });

    }

    void RotateToZero(Transform trans) {
        trans.DORotate(Vector3.zero, 0.5f, RotateMode.Fast);
    }

    void RedMove() {
        CoinMove(redCoinTrans, 0, 0.5f);
    }

    void RedCoinMoveBack() {
        CoinMove(redCoinTrans, 1, 0.5f);
    }

    public void RedConiShake() {
        // The red particles start 0.3 s after the shake begins.
        StartCoroutine(ParticlePlay());
        redCoinTrans.DOPunchRotation(new Vector3(0, 0, 5), 0.5f, 10, 0.3f).SetAutoKill(false).OnComplete(() => {
            RotateToZero(redCoinTrans);
        });        
    }

    IEnumerator ParticlePlay() {
        yield return new WaitForSeconds(0.3f);
        redParticle.Play();
    }


    public void CoinMove(Transform coinTrans, int index, float duration) {
        // Only x is tweened, toward the world x of the chosen marker.
        coinTrans.DOMoveX(blueCoinPos[index].position.x, duration).SetEase(Ease.OutQuad).SetAutoKill(false);
    }


    private void OnEnable() {
        BlueCoinCounter.BlueCoinMove += BlueMove;
        BlueCoinCounter.BlueCoinBack += BlueCoinMoveBack;
        BlueCoinCounter.BlueCoinShake += BlueConiShake;

        MedallionCoinCounter.RedCoinMove += RedMove;
        MedallionCoinCounter.RedCoinBack += RedCoinMoveBack;
        MedallionCoinCounter.RedCoinShake += RedConiShake;


        PlayerIncrease.mRedCoinMove += RedMove;
        PlayerIncrease.mRedCoinBack += RedCoinMoveBack;
        PlayerIncrease.mRedCoinShake += RedConiShake;
    }

    private void OnDisable() {
        BlueCoinCounter.BlueCoinMove -= BlueMove;
        BlueCoinCounter.BlueCoinBack -= BlueCoinMoveBack;
        BlueCoinCounter.BlueCoinShake -= BlueConiShake;

        MedallionCoinCounter.RedCoinMove -= RedMove;
        MedallionCoinCounter.RedCoinBack -= RedCoinMoveBack;
        MedallionCoinCounter.RedCoinShake -= RedConiShake;


        PlayerIncrease.mRedCoinMove -= RedMove;
        PlayerIncrease.mRedCoinBack -= RedCoinMoveBack;
        PlayerIncrease.mRedCoinShake -= RedConiShake;
    }

}
