using UnityEngine;

/// <summary>
/// The in-game item switches: the magnet, the shield and the double blue coins bought in the shop
/// ("OpenAllDoubleCoin").
/// </summary>
public class ItemManager : MonoBehaviour
{
	public enum MagnetFoType
	{
		Null,
		MagnetFo
	}

	public enum ShieldType
	{
		Null,
		Shield
	}

	public enum DoubleGoldCoinType
	{
		Null,
		DoubleGoldCoin
	}

	public static ItemManager instance;

	public MagnetFoType mMagnetFoType;
	public ShieldType mShieldType;
	public DoubleGoldCoinType mDoubleGoldCoinType;
	public bool ItemSwitchTag3;

	private void Awake()
	{
		instance = this;
		if (PlayerPrefs.GetString("OpenAllDoubleCoin") == "true")
			mDoubleGoldCoinType = DoubleGoldCoinType.DoubleGoldCoin;
	}

	/// <summary>
	/// True when the item saved under key is owned.
	/// </summary>
	public bool ItemStaticJudge(string key)
	{
		return PlayerPrefs.GetString(key) == "true";
	}
}
