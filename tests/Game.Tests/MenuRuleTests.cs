/*
 * Checks menu rules that turn on saved keys, the network and billing. These cover switch defaults
 * written offline, shop page limits, star targets from the saved or built-in table, locked worlds
 * and tiles, and paid or unpaid pack and role purchases. They also cover the random offer and
 * gift-code refusals. Each test seeds PlayerPrefs before Menu boots, then reads texts, active
 * objects, PlayerPrefs and the platform's Calls list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuRuleTests : MenuPlay
{
	[Fact]
	public void OfflineTheMenuWritesTheMissingSwitchDefaultsAndKeepsSavedOnes()
	{
		// Offline, no switches are fetched, so the menu fills in defaults only for the keys not
		// already saved.
		PhonePlatform.Device.NetworkAvailable = false;
		PlayerPrefs.SetString("guanqialibao", "12");
		PlayerPrefs.SetString("RegionSwitch", "0");
		Menu();
		Assert.Equal("12", PlayerPrefs.GetString("guanqialibao"));
		Assert.Equal("0", PlayerPrefs.GetString("RegionSwitch"));
		Assert.Equal("0", PlayerPrefs.GetString("1fenlibao"));
		Assert.Equal("3", PlayerPrefs.GetString("kaijulibaocishu"));
		// Offline, err stays empty, whereas after a fetch MenuTests expects "0".
		Assert.Equal("", PlayerPrefs.GetString("err"));
	}

	[Fact]
	public void ASwipePastTheShopsLastPageKeepsThatPage()
	{
		Menu();
		// A swipe left from the first page leaves ShopPageNew shown, so that page is an end of the
		// page list. A swipe right then reaches ShopPage1.
		Do("click Shop", "run 1", "swipe left", "run 1");
		Assert.Contains("ShopPageNew(Clone)/NewPalyer/Title", Show());
		Do("swipe right", "run 1");
		Assert.Contains("ShopPage1(Clone)/Family/Title", Show());
	}

	[Fact]
	public void StarTargetsComeFromTheSavedServerTableElseTheBuiltInOneAndAreZeroWithTheChangWanPack()
	{
		PhonePlatform.Device.NetworkAvailable = false;
		// Builds "level_1|stars_2|level_2|stars_4|" and so on up to level_40|stars_80|, so each
		// saved target is twice the level number.
		PlayerPrefs.SetString("ServerLevelStar", string.Concat(Enumerable.Range(1, 40).Select(n => "level_" + n + "|stars_" + 2 * n + "|")));
		Menu();
		int[] levels = { 1, 12, 40 };
		// Levels 1, 12 and 40 read 2, 24 and 80 from the saved table.
		Assert.Equal(new[] { 2, 24, 80 }, levels.Select(UGUIManager.Instance.TargetLevelStarsNum));
		PlayerPrefs.DeleteKey("ServerLevelStar");
		// The key is deleted after Menu and the result changes, so TargetLevelStarsNum reads
		// PlayerPrefs when called and falls back to the built-in table.
		Assert.Equal(new[] { 0, 12, 117 }, levels.Select(UGUIManager.Instance.TargetLevelStarsNum));
		PlayerPrefs.SetString("com.alvara.manuganu2.item6", "true");
		// Setting the pack flag zeroes even level 40's target without reloading the menu.
		Assert.Equal(0, UGUIManager.Instance.TargetLevelStarsNum(40));
	}

	[Fact]
	public void LockedWorldsAndTilesRefuseWithTheErrorSoundAndATileShortOfStarsOffersTheChangWanPack()
	{
		// Levels 4 and 5 are unlocked but no stars are saved, so World3 and Gate6 are refused as
		// locked while Gate4 and Gate5 fall short on stars.
		PlayerPrefs.SetInt("Level_4_Unlock", 1);
		PlayerPrefs.SetInt("Level_5_Unlock", 1);
		Menu();
		Do("click Start", "run 1", "click World3");
		Assert.True(Playing("Error"));
		Do("run 1", "click World1", "run 1", "click Chapter1", "run 1", "click Gate6");
		Assert.True(Playing("Error"));
		// Level 4, the first world's gate level, also needs its star target (3) in the world's stars.
		Do("run 1", "click Gate4");
		Assert.True(Playing("Error"));
		// Level 5 is open but needs 4 stars: the offer to lift the star limits opens instead.
		Do("click Gate5", "run 1.5");
		Assert.Contains("ChangYouPanel(Clone)", Show());
		// GetInt without a default returns 0 for an unwritten key, so the refused tile wrote no
		// stamina and the scene stays the menu.
		Assert.Equal(0, PlayerPrefs.GetInt("VitValue"));
		Assert.Equal("MainMenu_0", Engine.SceneName);
		// Setting the flag while on the menu is enough: the next click reads it and loads Level_5.
		PlayerPrefs.SetString("com.alvara.manuganu2.item6", "true");
		Do("click Gate5", "run 1.5");
		Assert.Equal("Level_5", Engine.SceneName);
	}

	[Fact]
	public void APaidFamilyPackWritesItsFlagsAsTheirReadersReadThemAndIsNotBilledAgain()
	{
		Menu();
		Do("click Role3", "click StartBuy", "run 0.1");
		// Arms a paid answer for the next billing request, which the Buy in the family dialog then
		// makes.
		PhonePlatform.Billing.AnswerNextPaymentAsPaidForTest();
		Do("click FamilyGiftBagDialog(Clone)/Buy", "run 0.1");
		Assert.Equal("true", PlayerPrefs.GetString("com.alvara.manuganu2.item8"));
		// The item8 flag is written as the string "true", while items 9 to 11 are written as the
		// int 1, each in the form its reader expects.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { 9, 10, 11 }.Select(i => PlayerPrefs.GetInt("com.alvara.manuganu2.item" + i)));
		Assert.DoesNotContain("Roles/Buy/Text", Show());
		Assert.True(Active("Start"));
		Do("click Role4", "run 0.1");
		Assert.Contains("Roles/Price: 价格：<Color=#00FF00>已拥有</Color>", Show());
		Do("click FamilyGiftBagDialog(Clone)/Buy");
		// Role4 is already owned through the pack, so its Buy bills nothing and the list holds
		// only the one billing call.
		Assert.Single(Calls, c => c.StartsWith("billing"));
	}

	[Fact]
	public void PaidBuyDialogsGrantTheirProductsTheShopTotalFollowsAndTheGoldSkinUnlocks()
	{
		// item14 set to 1 marks Role2 as owned, as the Role2 purchase in MenuTests shows, so
		// Role2's skin dialog can bill.
		PlayerPrefs.SetInt("com.alvara.manuganu2.item14", 1);
		Menu();
		Do("click Shop", "run 1", "click AddCoin");
		PhonePlatform.Billing.AnswerNextPaymentAsPaidForTest();
		Do("click ShopBuyPanel(Clone)/Buy");
		// Prefs start with no coins, so the shop total of 16000 is the paid coin pack alone.
		Assert.Contains("ShopPanel(Clone)/Coins: 16000", Show());
		Do("click ShopBuyPanel(Clone)/Close", "click ShopPanel(Clone)/Image(Back)", "run 1", "click Role2", "click Skin");
		PhonePlatform.Billing.AnswerNextPaymentAsPaidForTest();
		Do("click RoleSkinDialog(Clone)/Buy");
		Assert.True(RolesManager._instance.CheckLockSkin(RolesManager.EnumRoleSkinType.GoldSkin));
	}

	[Fact]
	public void ARoleShortOfCoinsBillsTheCoinPackWhichAddsItsCoinsOnlyWhenPaid()
	{
		// MenuTests buys Role2 from 16000 and leaves 1000, so Role2 costs 15000 and 9000 falls
		// short.
		PlayerPrefs.SetInt("totalBlueCoins", 9000);
		Menu();
		Do("click Role2", "click Buy");
		Assert.Contains("billing com.alvara.manuganu2.item1 unpaid", Calls);
		Assert.Equal(9000, PlayerPrefs.GetInt("totalBlueCoins"));
		PhonePlatform.Billing.AnswerNextPaymentAsPaidForTest();
		Do("click Buy");
		// 9000 plus the pack's 7500 gives 16500. The paid pack only adds coins; it does not buy
		// the role, so item14 stays 0 and Buy stays shown.
		Assert.Equal(16500, PlayerPrefs.GetInt("totalBlueCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("com.alvara.manuganu2.item14"));
		Assert.True(Active("Buy"));
	}

	[Fact]
	public void TheMenusRandomOfferBillsItsPackAndClosingItIsCountedAndOnlyClosesIt()
	{
		// With the family pack owned, the ChangWan pack is the only one left to offer.
		PlayerPrefs.SetString("com.alvara.manuganu2.item8", "true");
		// Opening World1 brings up the random offer on top of the gate selection.
		Menu();
		Do("click Start", "run 1", "click World1", "run 1");
		Assert.Contains("RandomPackageDialog(Clone)/Title: 畅玩大礼包", Show());
		Do("click RandomPackageDialog(Clone)/Buy", "click RandomPackageDialog(Clone)/Close", "run 1");
		Assert.Contains("billing com.alvara.manuganu2.item6 unpaid", Calls);
		// Cancelling the offer is reported as a statistics call.
		Assert.Contains("statistics 点击畅玩大礼包取消购买的次数", Calls);
		Assert.False(Active("RandomPackageDialog(Clone)"));
		// Closing the offer leaves the gate selection as the open dialog.
		Assert.Contains("dialogs: SelectGatePanel(Clone)", Show());
	}

	[Fact]
	public void AGiftCodeThatIsEmptyOfTheWrongLengthOrSentOfflineIsRefusedWithoutThePlatform()
	{
		Menu();
		// Claim with an empty input is refused with its own tip, as is each refusal below.
		Do("click Settings", "run 1", "click GiftCode", "click Claim");
		Assert.Contains("Tips: 兑换码不能为空", Show());
		Do("type CodeInput ABC", "click Claim");
		Assert.Contains("Tips: 您输入的兑换码位数错误", Show());
		PhonePlatform.Device.NetworkAvailable = false;
		// Ten characters pass the length check, as the online claim in MenuTests shows, so only
		// the missing network refuses this code.
		Do("type CodeInput ABCDE12345", "click Claim");
		Assert.Contains("Tips: 请检查您的网络是否畅通无阻.", Show());
		// None of the three refusals reaches the platform's gift-code call.
		Assert.DoesNotContain(Calls, c => c.StartsWith("giftcode"));
	}
}
