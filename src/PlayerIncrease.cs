/*
 * Scales the character model by the collected medallion count and plays a penalty sequence on
 * death. Scale changes go through the static OnPlayerIncrease event, which this component
 * subscribes to while enabled, so every listener sees the same scale. On death with medallions
 * held, it resets the scale to 1, plays three particle systems and raises the red-coin events. It
 * then starts timed coroutines: a chained subtraction every 0.3 s and a 2 s timer that returns the
 * coins and stops the particles.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayerIncrease : MonoBehaviour {

	public static PlayerIncrease instance;
	public static event Action<Vector3> OnPlayerIncrease; 
	public static event Action OnMedallionCollectSubtraction; 
	public static event Action mRedCoinMove;
	public static event Action mRedCoinBack; 
	public static event Action mRedCoinShake; 
	public ParticleSystem particle1, particle2, particle3;
	public GameObject Character_xiaohai;

	void Start()
	{
		instance = this;
		ItemManager.instance.ItemStaticJudge ("BodyBiggerKay");
		// OnEnable runs before Start, so this component's own handler is already registered when
		// the initial scale of 1 is broadcast.
		OnPlayerIncrease(new Vector3(1f,1f,1f));
	}

	private void OnEnable()
	{
		OnPlayerIncrease += Player_Increase;
	}

	private void OnDisable()
	{
		OnPlayerIncrease -= Player_Increase;
	}

	public void mPlayer_Increase(int CoinCount)
	{
		// Each coin adds 0.2 to the uniform scale; for example, 2 coins give 1.4. Counts above 3
		// or below 0 only log and leave the scale unchanged.
		switch (CoinCount) {
		case 0:
			OnPlayerIncrease(new Vector3(1f,1f,1f));
			break;
		case 1:
			OnPlayerIncrease(new Vector3(1.2f,1.2f,1.2f));
			break;
		case 2:
			OnPlayerIncrease(new Vector3(1.4f,1.4f,1.4f));
			break;
		case 3:
			OnPlayerIncrease(new Vector3(1.6f,1.6f,1.6f));
			break;
		default:
			Debug.Log("GameManager.Instance.medallionCount大于3："+GameManager.Instance.medallionCount);
			break;
		}
	}

	public void Player_Increase(Vector3 scele)
	{
		Character_xiaohai.transform.localScale=scele;
	}

	public void Player_Death(int CoinCount)
	{
		// Nothing happens without medallions; the CoinCount argument does not affect the outcome.
		if (GameManager.Instance.medallionCount > 0) {
			OnPlayerIncrease(new Vector3(1f,1f,1f));
			particle1.Play ();
			particle2.Play ();
			particle3.Play ();	
			if (mRedCoinMove != null) {
				mRedCoinMove ();
			}
			// The three coroutines run in parallel: subtraction steps fire at 0.3, 0.6 and 0.9 s,
			// while the coin return and the particle stop both fire at 2 s.
			StartCoroutine (Subtraction1 ());
			StartCoroutine (NumSubtract());
			StartCoroutine (CloseParticle ());
		}
	}

	private IEnumerator NumSubtract ()
	{
		yield return new WaitForSeconds (2f);
		if (mRedCoinBack != null) {
			mRedCoinBack ();
		}
	}

	private IEnumerator CloseParticle ()
	{
		yield return new WaitForSeconds (2f);
		particle1.Stop ();
		particle2.Stop ();
		particle3.Stop ();
	}

	/// <summary>
	/// Each step raises one subtraction event and then chains the next. The shake fires in step n
	/// only while medallionCount is at least n, and step 3 requires exactly 3.
	/// </summary>
	private IEnumerator Subtraction1 ()
	{
		yield return new WaitForSeconds (0.3f);
		OnMedallionCollectSubtraction ();
		if (GameManager.Instance.medallionCount >= 1) {
			if(mRedCoinShake!=null){
				mRedCoinShake();
			}
		}
		StartCoroutine (Subtraction2 ());
	}

	private IEnumerator Subtraction2 ()
	{
		yield return new WaitForSeconds (0.3f);
		OnMedallionCollectSubtraction ();
		if (GameManager.Instance.medallionCount >= 2) {
			if(mRedCoinShake!=null){
				mRedCoinShake();
			}
		}
		StartCoroutine (Subtraction3 ());
	}

	private IEnumerator Subtraction3 ()
	{
		yield return new WaitForSeconds (0.3f);
		OnMedallionCollectSubtraction ();
		if (GameManager.Instance.medallionCount == 3) {
			if(mRedCoinShake!=null){
				mRedCoinShake();
			}
		}
	}
}
