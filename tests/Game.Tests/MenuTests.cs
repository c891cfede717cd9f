/*
 * Checks the main menu as a player meets it. The fetched switches and star table are saved,
 * dialogs move the camera between spots, tiles spend stamina, and roles, skins and shop items are
 * bought with coins or sent to billing. The sign-in rewards once, and settings drive gift codes,
 * sound, language, reset, restore and quit. MenuPlay gives each test its own device identifier,
 * and Menu boots to the main menu and closes the sign-in panel if it opened. Tests then read texts
 * from Show, active objects, PlayerPrefs and the platform's Calls list.
 */
using System;
using System.Linq;
using Assets.Scripts.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu as a player meets it: the boot scene, then MainMenu_0 after its fetches, with the
/// daily sign-in panel it opens closed. Each test is a device of its own on the shared server, so
/// no sign-in of another test is seen.
/// </summary>
public abstract class MenuPlay : Play
{
	protected MenuPlay()
	{
		// This runs after the base constructor restores the platform's static state, so the new
		// identifier is not reset before the test boots.
		PhonePlatform.Device.Identifier = "menu-" + Guid.NewGuid();
	}

	protected void Menu()
	{
		Do("load " + Scenes.Boot, "run 1");
		// The panel is closed only when active, so Menu works whether or not this device still has
		// a sign-in pending.
		if (Active("QiandaoPanel(Clone)")) Do("click QiandaoPanel(Clone)/Close", "run 0.1");
	}

	/// <summary>A sound of that clip is playing now.</summary>
	protected static bool Playing(string clip)
	{
		// Looks at every AudioSource on every object, so a clip counts whichever source plays it.
		return Engine.AllObjects.SelectMany(o => o.GetComponents<AudioSource>()).Any(s => s.isPlaying && s.clip.name == clip);
	}

	protected static string Sprite(string name)
	{
		// Reads the sprite name on the named object's Image, which tells the language's images
		// apart.
		return Shell.Find(name).GetComponent<Image>().sprite.name;
	}
}

public class MenuTests : MenuPlay
{
	[Fact]
	public void MenuSavesTheFetchedSwitchesOpensItsDialogsAndGoesBack()
	{
		// This older saved table is what the fetch must overwrite.
		PlayerPrefs.SetString("ServerLevelStar", "level_1|stars_9|"); // saved by an earlier launch
		Menu();
		Assert.Equal("0", PlayerPrefs.GetString("err"));
		// The fetched table replaces the saved level_1 target of 9 with 0.
		Assert.StartsWith("level_1|stars_0|level_2|stars_1|", PlayerPrefs.GetString("ServerLevelStar"));
		Do("click Settings", "run 1");
		Assert.Contains("dialogs: SettingPanel(Clone)", Show());
		// Each dialog moves the camera to its own spot: Spot1 for settings and Spot0 for the start
		// panel.
		Assert.Equal(GameObject.Find("Spot1").transform.position, Camera.main.transform.position);
		Do("click Image(Back)", "run 1");
		Assert.Contains("dialogs: StartPanel(Clone)", Show());
		Assert.Equal(GameObject.Find("Spot0").transform.position, Camera.main.transform.position);
	}

	[Fact]
	public void AnOpenTileWithEnoughStarsSpendsStaminaAndLoadsItsLevel()
	{
		PlayerPrefs.SetInt("Level_5_Unlock", 1);
		// Three objectives of Level_1 and one of Level_2 make 4 stars, the total shown and the 4
		// that Gate5 needs.
		foreach (string star in new[] { "Level_1_Objective_1", "Level_1_Objective_2", "Level_1_Objective_3", "Level_2_Objective_1" })
			PlayerPrefs.SetInt(star + "_Success", 1);
		Menu();
		Do("click Start", "run 1", "click World1", "run 1", "click Chapter1", "run 1");
		string screen = Show();
		Assert.Contains("Gate1/Star/Star3: ★", screen);
		// No Level_3 objective is saved, so Gate3 shows no first star.
		Assert.DoesNotContain("Gate3/Star/Star1", screen);
		Assert.Contains("Image(AllStars)/Have: 4", screen);
		Do("click Gate5");
		// Stamina drops from 15 to 14 on the click itself, before the 1.5 seconds the load is
		// given.
		Assert.Equal(14, PlayerPrefs.GetInt("VitValue"));
		Do("run 1.5");
		Assert.Equal("Level_5", Engine.SceneName);
	}

	[Fact]
	public void TheChosenRoleAndSkinAreSavedAndShownAndARoleIsBoughtWithCoinsElseBilled()
	{
		PlayerPrefs.SetInt("totalBlueCoins", 16000);
		Menu();
		Do("click Role2", "run 0.1");
		Assert.Contains("Roles/Name: 名字：<Color='Yellow'>马努卡</Color>", Show());
		Assert.Equal("Player2", PlayerPrefs.GetString("ModelName"));
		Do("click Buy", "run 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("com.alvara.manuganu2.item14"));
		// Role2 costs 15000, so 16000 - 15000 leaves 1000, and item14 records that Role2 is owned.
		Assert.Equal(1000, PlayerPrefs.GetInt("totalBlueCoins"));
		Assert.False(Active("Buy"));
		Do("click Skin", "run 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Player2CurrentSkin"));
		// Choosing the skin saves it as Player2's current skin and puts the gold material on the
		// stage model before any purchase.
		Assert.Equal("Player2_Gold", GameObject.Find("RoleStage").GetComponentInChildren<PlayerModel>().characterMesh.material.name);
		Do("click RoleSkinDialog(Clone)/Buy", "click RoleSkinDialog(Clone)/Close", "run 1");
		// The unpaid skin purchase is billed under item14 with a GoldSkin suffix.
		Assert.Contains("billing com.alvara.manuganu2.item14.GoldSkin unpaid", Calls);

		Do("click Role3", "run 0.1", "click Buy");
		Assert.Contains("billing com.alvara.manuganu2.item9 unpaid", Calls);
		Assert.Equal(0, PlayerPrefs.GetInt("com.alvara.manuganu2.item9"));
		// Role3 goes only through billing, so an unpaid answer leaves its flag at 0 and Buy still
		// shown.
		Assert.True(Active("Buy"));
	}

	[Fact]
	public void ShopShowsTheCoinsGreysWhatIsOwnedAndBuyingAsksBillingUnpaid()
	{
		PlayerPrefs.SetInt("totalBlueCoins", 2500);
		// The ChangWan pack is owned here, so its shop button shows a different text from the
		// family pack's.
		PlayerPrefs.SetString("com.alvara.manuganu2.item6", "true");
		Menu();
		Do("click Shop", "run 1");
		Assert.Contains("ShopPanel(Clone)/Coins: 2500", Show());
		Do("swipe right", "run 1");
		string page = Show();
		Assert.Contains("ChangWan/Buy/Text: 已购买", page);
		Assert.Contains("Family/Buy/Text: 购买", page);
		Do("click ChangWan/Buy", "click Family/Buy");
		// Of the two clicks, only the family pack (item8) reaches billing, and its unpaid answer
		// writes no flag.
		Assert.Equal(new[] { "billing com.alvara.manuganu2.item8 unpaid" }, Calls.Where(c => c.StartsWith("billing")));
		Assert.Equal("", PlayerPrefs.GetString("com.alvara.manuganu2.item8"));
		Do("click AddCoin", "click ShopBuyPanel(Clone)/Buy", "click ShopBuyPanel(Clone)/Close", "run 1", "click AddCoin");
		// The unpaid Buy in the coin panel bills item2.
		Assert.Contains("billing com.alvara.manuganu2.item2 unpaid", Calls);
		// After a Close, a second AddCoin opens the coin panel again.
		Assert.True(Active("ShopBuyPanel(Clone)"));
	}

	[Fact]
	public void TheFamilyOfferForALockedRoleAsksBillingAndCancellingClosesItAndIsCounted()
	{
		Menu();
		Do("click Role3", "click StartBuy", "run 0.1");
		// Clicking StartBuy on a locked Role3 opens the family offer.
		Assert.Contains("FamilyGiftBagDialog(Clone)", Show());
		Do("click FamilyGiftBagDialog(Clone)/Buy");
		Assert.Contains("billing com.alvara.manuganu2.item8 unpaid", Calls);
		Assert.Equal(0, PlayerPrefs.GetInt("com.alvara.manuganu2.item9"));
		Do("click FamilyGiftBagDialog(Clone)/Close", "run 1");
		Assert.False(Active("FamilyGiftBagDialog(Clone)"));
		// Cancelling the family offer is reported as a statistics call.
		Assert.Contains("statistics 点击全家福大礼包物取消购买的次数", Calls);
	}

	[Fact]
	public void SigningInGrantsTodaysRewardAndClearsTheRedDot()
	{
		// Boot is loaded without Menu, so the sign-in panel stays open and its red dot shows.
		Do("load " + Scenes.Boot, "run 1");
		Assert.Contains("RedDot/Dot: ●", Show());
		Do("click QiandaoPanel(Clone)/Days/0", "run 1");
		string screen = Show();
		Assert.Contains("Days/0/Check/Mark: ✓", screen);
		Assert.Contains("恭喜获得<Color='Yellow'>200</Color>个<Color='Yellow'>贝贝币</Color>", screen);
		Assert.DoesNotContain("RedDot", screen);
		// Day 0's reward of 200 coins is saved at once.
		Assert.Equal(200, PlayerPrefs.GetInt("totalBlueCoins"));

		// Restart keeps the device, prefs and server records, so the second boot sees today's
		// sign-in done and opens no panel.
		Restart();
		Do("load " + Scenes.Boot, "run 1");
		Assert.False(Active("QiandaoPanel(Clone)"));
	}

	[Fact]
	public void AGiftCodeIsSentToThePlatformAndItsAnswerShown()
	{
		Menu();
		Do("click Settings", "run 1", "click GiftCode", "type CodeInput ABCDE12345", "click Claim", "run 0.1");
		Assert.Contains("giftcode ABCDE12345", Calls);
		Assert.Contains("ExchangeWindow/Tips: 您的兑换码是无效的", Show());
		Assert.False(Active("Loading"));
		// The server answers that the code is invalid, so no coins are granted and the loading
		// indicator is hidden again.
		Assert.Equal(0, PlayerPrefs.GetInt("totalBlueCoins"));
	}

	[Fact]
	public void MusicAndEffectsStayOffAndTheLanguageSwitchesTextsAndImages()
	{
		Menu();
		AudioSource music = GameObject.Find("AudioManager").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		// Music and Sfx are toggled off, then Language switches the texts and images to English.
		Do("click Settings", "run 1", "click Music", "click Sfx", "click Language");
		Assert.False(music.isPlaying);
		Assert.Equal("English", Sprite("Language"));
		Do("click GiftCode", "click Claim");
		Assert.Contains("Tips: Giftcode cannot be empty.", Show());
		Do("click Image(Back)", "run 1");
		Assert.Equal("LogoEnglish", Sprite("Logo"));

		// Reloading the menu reads the saved mute flags, so the music and the click sound stay
		// silent.
		Do("load MainMenu_0", "run 1", "click Role1");
		Assert.False(GameObject.Find("AudioManager").GetComponent<AudioSource>().isPlaying);
		Assert.False(Playing("Click"));
		Assert.Equal(1, PlayerPrefs.GetInt("MuteMusic"));
		Assert.Equal(1, PlayerPrefs.GetInt("MuteSfx"));
	}

	[Fact]
	public void ResetKeepsOnlyTheDemoLevelsRestoreFindsNothingAndQuitLeaves()
	{
		PlayerPrefs.SetInt("Level_5_Unlock", 1);
		PlayerPrefs.SetInt("Level_5_Objective_1_Success", 1);
		Menu();
		// Reset clears progress past the demo levels: Level_5's unlock and objective go to 0 while
		// Level_1 stays unlocked.
		Do("click Settings", "run 1", "click Reset", "run 1", "click ResetOK", "run 1");
		Assert.Equal(0, PlayerPrefs.GetInt("Level_5_Unlock"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level_5_Objective_1_Success"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level_1_Unlock"));
		Assert.Contains("dialogs: StartPanel(Clone)", Show());

		Do("click Settings", "run 1", "click Restore", "click RestoreButton", "run 1");
		Assert.Contains("restore", Calls);
		Assert.Contains("Result/Message: 恢复购买失败，没有可恢复的购买。", Show());
		// With nothing to restore, the failure message shows and the loading indicator is hidden.
		Assert.False(Active("Loading"));

		Do("click Image(Back)", "run 1", "click Exit", "run 1");
		// Exit only opens a confirmation; quitting waits for Yes.
		Assert.False(shell.Quit);
		Do("click Yes");
		Assert.True(shell.Quit);
	}

	[Fact]
	public void LoginMoreGamesAndNoticeCallThePlatform()
	{
		Menu();
		Do("click Login", "click Settings", "run 1", "click MoreGame", "click Notice");
		// Statistics calls are filtered out, leaving the three platform calls in click order.
		Assert.Equal(new[] { "login", "moregames", "notice" }, Calls.Where(c => !c.StartsWith("statistics")));
		Assert.False(Active("AboutGame"));
	}

	[Fact]
	public void ThePhoneFormClosesOnTheServersAnswerAndTheDownloadTaskShowsTheServersState()
	{
		// A new id, like the device identifier, keeps this test's phone and download records on
		// the shared server apart from other tests'.
		UnityHelper.Current_IdfaID = "menu-" + Guid.NewGuid();
		Menu();
		Do("click PhoneDraw", "run 0.1", "type PhoneInput 13800138000", "click Submit", "run 1");
		Assert.False(Active("MobilePhoneFunctionPanel(Clone)"));

		Assert.Contains("AdTask/Download/Text: 立即下载", Show());
		// The menu is reloaded after Download, so the task's text is read again from the server's
		// state.
		Do("click Download", "load MainMenu_0", "run 1");
		Assert.Contains("AdTask/Download/Text: 可领取", Show());
		Do("click Download");
		// Claiming the download reward sets item14 to 1, the flag that owns Role2.
		Assert.Equal(1, PlayerPrefs.GetInt("com.alvara.manuganu2.item14"));
	}
}
