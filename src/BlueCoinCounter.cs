/*
 * Refreshes the blue stone count text on each collection and raises move, shake and back events
 * for a counter animation; numAdd counts collections whose one-second timer is still running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class BlueCoinCounter : MonoBehaviour
{
	private int numAdd = 0;
	public static event Action BlueCoinMove;
	public static event Action BlueCoinBack;
	public static event Action BlueCoinShake;
	
	private Text _text;
	
	private void OnEnable()
	{
		BlueStoneCollect.OnCollectedBlueStone += CollectBlueStone;
	}
	
	private void OnDisable()
	{
		BlueStoneCollect.OnCollectedBlueStone -= CollectBlueStone;
	}
	
	private void Start()
	{
		_text = GetComponent<Text>();
		_text.text = UnitySingleton<GameManager>.Instance.blueStoneCount.ToString();
	}
	
	private void CollectBlueStone(bool triple)
	{
		numAdd++;
		
		_text.text = UnitySingleton<GameManager>.Instance.blueStoneCount.ToString();
		
		// Move fires only on the first collection of a burst and shake on each; example:
		// collections at 0s and 0.5s give one Move, two Shakes and one Back at 1.5s, when numAdd
		// returns to 0.
		if(numAdd == 1)
		{
			if(BlueCoinMove != null)
			{
				BlueCoinMove();
			}
		}
		
		if(BlueCoinShake != null)
		{
			BlueCoinShake();
		}
		
		StartCoroutine(NumSubtract());
		
	}
	
	private IEnumerator NumSubtract()
	{
		yield return new WaitForSeconds(1f);
		numAdd--;
		if(numAdd == 0)
		{
			if(BlueCoinBack != null)
			{
				BlueCoinBack();
			}
		}
	}
	
}
