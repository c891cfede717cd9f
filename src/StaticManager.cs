/*
 * Maps level num to (num − 1) × 2 stars, so level 4 gives 6, and sets a static self reference in
 * Awake.
 */
using UnityEngine;
using DG.Tweening;


public class StaticManager : UnitySingleton<StaticManager>
{
	public static StaticManager instance;
	

	void Awake()
	{
		instance = this;
	}

	#region Level
	public int TargetLevelStarsNum(int num)
	{
		return (num -1) * 2;
	}
	#endregion
}
