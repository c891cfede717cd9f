/*
 * Shows the medallion count: each collection refreshes the text and fires move and shake events at
 * once and a back event two seconds later, and a subtraction event lowers the shared count and the
 * text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class MedallionCoinCounter : MonoBehaviour
{

	
	public static event Action RedCoinMove;
	public static event Action RedCoinBack;
	public static event Action RedCoinShake;
	
	private Text _text;
	
	private Transform _root;
	
	private void OnEnable()
	{
		MedallionCollect.OnCollectedMedallion += CollectMedallion;
        PlayerIncrease.OnMedallionCollectSubtraction += MedallionCollectSubtraction;

	}
	
	private void OnDisable()
	{
		MedallionCollect.OnCollectedMedallion -= CollectMedallion;
        PlayerIncrease.OnMedallionCollectSubtraction -= MedallionCollectSubtraction;
	}
	
	private void Start()
	{
		_text = GetComponent<Text>();
		_text.text = "0";
		_root = transform.parent;
		// Lowers the parent 2.2 units in local space, once, when the counter starts.
		_root.localPosition -= Vector3.up * 2.2f;
	}
	
	private void CollectMedallion()
	{
		_text.text = UnitySingleton<GameManager>.Instance.medallionCount.ToString();
		
		if(RedCoinMove != null)
		{
			RedCoinMove();
		}
		
		if(RedCoinShake != null)
		{
			RedCoinShake();
		}
		
		// Each collection starts its own timer with no counter, so two quick collections give two
		// Back events, the first arriving while the second is still being shown.
		StartCoroutine(NumSubtract());
		
	}
	
	private IEnumerator NumSubtract()
	{
		yield return new WaitForSeconds(2f);
		if(RedCoinBack != null)
		{
			RedCoinBack();
		}
	}

    
    public void MedallionCollectSubtraction()
    {
        // The count is never lowered below zero here; at zero the event changes nothing.
        if (UnitySingleton<GameManager>.Instance.medallionCount != 0)
        {
            UnitySingleton<GameManager>.Instance.medallionCount--;
            _text.text = UnitySingleton<GameManager>.Instance.medallionCount.ToString();

        }

    }
}
