using System;
using UnityEngine;
using PhonePlatform;

/// <summary>
/// The game's bridge to the phone platform: device values, statistics, ads, login, notices, gift
/// codes, restore and billing. Billing is fire-and-forget: a paid product writes its flag in
/// PlayerPrefs the way its readers read it, then the matching event is raised.
/// </summary>
public class UnityHelper
{
	public static UnityHelper Instance = new UnityHelper();

	public static string Current_GameID = Device.GameId;
	public static string Current_ChannelID = Device.ChannelId;
	public static string Current_SIMCardType = Device.SimType;
	public static string Current_IdfaID = Device.Idfa;
	public static string strVersion = Device.Version;
	public static string m_PhoneStatic = Device.PhoneState;
	public static bool Switch;

	public delegate void ConvertCode(string result);
	/// <summary>Gift code answer "scrolls|coins": above 0 granted, 0 none, -1 invalid, -2 failed.</summary>
	public static event ConvertCode ConvertCodeEvent;

	public static event Action OnBuyCharacterSuccess;
	public static event Action OnBuyBlueCoinsCharacterSuccess;
	public static event Action OnBuyNewPlayerGiftSuccess;
	public static event Action OnBuyFamilyGiftSuccess;
	public static event Action OnBuyVitSuccess;
	public static event Action TimeOutEvent;
	public static event Action Success;
	public static event Action Failure;
	public static event Action ShowMash;

	const string PayPoint = "com.alvara.manuganu2.";

	/// <summary>Trial plays left; only the new-player pack adds them.</summary>
	public int TryRoleCount { get; private set; }

	/// <summary>Revive scrolls, kept where the sign-in reward puts them.</summary>
	public void AddFreeRelife(int count)
	{
		PlayerPrefs.SetInt("FREE_GET_LIFE", PlayerPrefs.GetInt("FREE_GET_LIFE", 0) + count);
	}

	public static bool IsNetWork()
	{
		return Device.NetworkAvailable;
	}

	public static bool Unity_IsNetWork()
	{
		return Device.NetworkAvailable;
	}

	public static void Unity_EventStatistics(string eventName)
	{
		Services.Statistics(eventName);
	}

	public static void showPopAD(int type)
	{
		Services.ShowAd(type);
	}

	public static void Unity_Login()
	{
		Services.Login();
	}

	public static void Unity_MoreGame()
	{
		Services.MoreGames();
	}

	public static void Unity_Notice()
	{
		Services.Notice();
	}

	public static void Unity_ConvertCode(string code)
	{
		int scrolls, coins;
		Services.RedeemCode(code, out scrolls, out coins);
		// The platform's answer reaches the game on a later frame.
		new GameObject("ConvertCodeAnswer").AddComponent<ConvertCodeAnswer>().result = scrolls + "|" + coins;
	}

	/// <summary>
	/// Raises ConvertCodeEvent with the platform's answer in its first Update, then goes.
	/// </summary>
	class ConvertCodeAnswer : MonoBehaviour
	{
		public string result;

		void Update()
		{
			if (ConvertCodeEvent != null)
			{
				ConvertCodeEvent(result);
			}
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Restores bought products; ShowMash then closes the caller's busy mask.
	/// </summary>
	public static void Unity_Restore()
	{
		string[] bought = Billing.Restore();
		foreach (string productId in bought)
		{
			Grant(productId);
		}
		Raise(bought.Length > 0 ? Success : Failure);
		Raise(ShowMash);
	}

	public static void Unity_RestoreCancel()
	{
		Billing.CancelRestore();
	}

	public static void Unity_Billing(string productId)
	{
		if (!Billing.Pay(productId))
		{
			Debug.Log("Billing failed: " + productId);
			Raise(Failure);
			return;
		}
		Grant(productId);
		Raise(Success);
	}

	static void Grant(string productId)
	{
		switch (productId)
		{
		case PayPoint + "item1":
			AddCoins(7500);
			CoinPackBought();
			break;
		case PayPoint + "item2":
			AddCoins(16000);
			CoinPackBought();
			break;
		case PayPoint + "item17":
			AddCoins(2500);
			CoinPackBought();
			break;
		case PayPoint + "item3":
			// The level scene is named "Level_<n>", the altar key "SingleLevelAltar_Level_<n>".
			PlayerPrefs.SetString("SingleLevelAltar_" + Application.loadedLevelName, "true");
			RandomGiftBagBought("Single");
			break;
		case PayPoint + "item4":
			for (int i = 1; i <= 40; i++)
			{
				PlayerPrefs.SetString("AllleLevelAltar_Level_" + i, "true");
			}
			RandomGiftBagBought("All");
			break;
		case PayPoint + "item6":
			PlayerPrefs.SetString(productId, "true");
			AddCoins(6000);
			RandomGiftBagBought("ChangPlay");
			break;
		case PayPoint + "item8":
			PlayerPrefs.SetString(productId, "true");
			PlayerPrefs.SetInt(PayPoint + "item9", 1);
			PlayerPrefs.SetInt(PayPoint + "item10", 1);
			PlayerPrefs.SetInt(PayPoint + "item11", 1);
			RandomGiftBagBought("Family");
			Raise(OnBuyFamilyGiftSuccess);
			break;
		case PayPoint + "item9":
		case PayPoint + "item10":
		case PayPoint + "item11":
		case PayPoint + "item16":
			PlayerPrefs.SetInt(productId, 1);
			Raise(OnBuyCharacterSuccess);
			break;
		case PayPoint + "item12":
			// New-player pack: 10 trial plays, 1000 coins, 5 revive scrolls.
			PlayerPrefs.SetInt(productId, 1);
			Instance.TryRoleCount += 10;
			AddCoins(1000);
			Instance.AddFreeRelife(5);
			Raise(OnBuyNewPlayerGiftSuccess);
			break;
		case PayPoint + "item13":
			PlayerPrefs.SetString("OpenAllDoubleCoin", "true");
			break;
		case PayPoint + "item15":
			PlayerPrefs.SetString(productId, "1");
			AddCoins(2000);
			break;
		default:
			// A gold skin, "<role pay point>.GoldSkin", is read as int 1 by RolesManager.CheckLockSkin.
			if (productId.EndsWith(".GoldSkin"))
			{
				PlayerPrefs.SetInt(productId, 1);
			}
			break;
		}
	}

	static void AddCoins(int count)
	{
		PlayerPrefs.SetInt("totalBlueCoins", PlayerPrefs.GetInt("totalBlueCoins") + count);
	}

	/// <summary>
	/// A coin pack: the shop's coin total follows it where a menu is open.
	/// </summary>
	static void CoinPackBought()
	{
		Raise(OnBuyBlueCoinsCharacterSuccess);
		if (UGUIManager.Instance != null)
		{
			UGUIManager.Instance.BlueCoinNumChange();
		}
	}

	/// <summary>
	/// A purchase from the random gift bag marks it bought, so closing the dialog does not restart the level.
	/// </summary>
	static void RandomGiftBagBought(string bag)
	{
		if (PlayerPrefs.GetString("DialogType") == "RandomGiftBag")
		{
			PlayerPrefs.SetString("DialogType", "RandomGiftBag" + bag + "Buy");
		}
	}

	static void Raise(Action action)
	{
		if (action != null)
		{
			action();
		}
	}
}
