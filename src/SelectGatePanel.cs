/*
 * Drives the level-select panel: on Start it fills the level title and stamina label from
 * PlayerPrefs, then uses a stored interval setting and the local hour to decide whether to open
 * the random gift dialog. The day is cut into slots whose length comes from the "guanqialibao"
 * preference. Each slot owns a PlayerPrefs flag, and the dialog is attempted only when the current
 * slot's flag is 0; that flag is then set to 1 and the other slots' flags are cleared.
 * OpenChangPlayGiftBag adds a second gate based on further stored keys before the dialog actually
 * opens. While the panel is enabled, stamina redraws through the UnityHelper.OnBuyVitSuccess
 * event, the ten gate buttons forward to gateClick, and FullStar marks every objective of a whole
 * world as done.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Timers;
using DG.Tweening.Plugins.Options;
public class SelectGatePanel : BaseDialog
{
	/// <summary>
	/// Indexed 0 to 9 by Gate1OnClick through Gate10OnClick, so it needs at least ten entries or
	/// the higher handlers throw IndexOutOfRangeException.
	/// </summary>
	public UIGateImageChange[] gateClick;

	private int dateNowHour;//当前时间;小时
	private int dateNowMinute;//当前时间;分钟

	private static int localTimeSavedCount = 0;


	/// <summary>
	/// Written only by refreshVit, and only when isOpenVitGuide is 1 or 2; otherwise its text stays
	/// as it was.
	/// </summary>
	public Text VitValue;
	public Image VitFrame;
	/// <summary>
	/// Both moved and relabelled by changeTitle.
	/// </summary>
	public Text curLevel;

	// Use this for initialization
	void Start()
	{
		// Title and stamina are drawn before any gift logic, so they show even if parsing the
		// interval below throws.
		changeTitle();
		refreshVit();
		// Slot choice below rests on this captured hour alone (0 to 23), so the panel's behaviour
		// is fixed at Start and does not change while it stays open.
		dateNowHour = DateTime.Now.Hour;//小时
		dateNowMinute = DateTime.Now.Minute;//分钟

		// Interval in hours, stored as text. Empty text is caught before int.Parse runs and
		// becomes "24", as does any value above 24; non-numeric text makes int.Parse throw
		// FormatException, so Start stops here. Later branches compare strings, so only the exact
		// texts "2", "3", "4", "6", "8" and "12" do anything: "5" or "08" passes this clamp but
		// matches no branch.
		String openGiftBag = PlayerPrefs.GetString("guanqialibao");
		if ((openGiftBag == string.Empty) || (openGiftBag == null) || (int.Parse(openGiftBag) > 24))
		{
			openGiftBag = "24";
		}

		// localTimeSavedCount is static, so it lives for the whole process rather than per panel instance.
		// LocalTimeData is therefore written only on the first Start after launch, even if the
		// panel is opened again.
		if (localTimeSavedCount == 0)
		{
			// Stores the hour only, e.g. 14 for 14:05; the minutes are dropped.
			PlayerPrefs.SetInt("LocalTimeData", dateNowHour);
			localTimeSavedCount++;
		}

		// A missing RegionSwitch counts as "1", so gifts stay on unless some other value has been
		// stored.
		String regionSwitch = PlayerPrefs.GetString("RegionSwitch");
		if ((regionSwitch == string.Empty) || (regionSwitch == null))
		{
			regionSwitch = "1";
		}

		// "24" only logs and skips every slot.
		if (openGiftBag == "24")
		{
			Debug.Log("关闭礼包");
		}
		else
		{
			// Slots are checked only when the region switch is "1" and the current game id is none
			// of the three listed values.
			if (regionSwitch == "1" && UnityHelper.Current_GameID != "zy001" && UnityHelper.Current_GameID != "zy002" && UnityHelper.Current_GameID != "zy003")
			{
				// Two-hour slots. The first covers hours 0 to 2, and each later slot takes the two
				// hours after its start, so hour 3 or 4 falls in 2~4 and 14:30 falls in 12~14. If
				// the current slot's flag is already 1, no branch matches and nothing happens.
				if (openGiftBag == "2")
				{
					// A flag is cleared only when a visit falls in a different slot. A player who
					// comes back the next day in the same slot, without opening the panel in any
					// other slot, therefore gets no dialog.
					if ((dateNowHour >= 0) && (dateNowHour <= 2) && PlayerPrefs.GetInt("2ServerTime0~2") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime2~4", 0);
						PlayerPrefs.SetInt("2ServerTime4~6", 0);
						PlayerPrefs.SetInt("2ServerTime6~8", 0);
						PlayerPrefs.SetInt("2ServerTime8~10", 0);
						PlayerPrefs.SetInt("2ServerTime10~12", 0);
						PlayerPrefs.SetInt("2ServerTime12~14", 0);
						PlayerPrefs.SetInt("2ServerTime14~16", 0);
						PlayerPrefs.SetInt("2ServerTime16~18", 0);
						PlayerPrefs.SetInt("2ServerTime18~20", 0);
						PlayerPrefs.SetInt("2ServerTime20~22", 0);
						PlayerPrefs.SetInt("2ServerTime22~24", 0);
						OpenChangPlayGiftBag();
						// Set after the call, so the slot counts as used even when
						// OpenChangPlayGiftBag's own checks keep the dialog closed.
						PlayerPrefs.SetInt("2ServerTime0~2", 1);
					}
					else if ((dateNowHour > 2) && (dateNowHour <= 4) && PlayerPrefs.GetInt("2ServerTime2~4") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime0~2", 0);
						PlayerPrefs.SetInt("2ServerTime4~6", 0);
						PlayerPrefs.SetInt("2ServerTime6~8", 0);
						PlayerPrefs.SetInt("2ServerTime8~10", 0);
						PlayerPrefs.SetInt("2ServerTime10~12", 0);
						PlayerPrefs.SetInt("2ServerTime12~14", 0);
						PlayerPrefs.SetInt("2ServerTime14~16", 0);
						PlayerPrefs.SetInt("2ServerTime16~18", 0);
						PlayerPrefs.SetInt("2ServerTime18~20", 0);
						PlayerPrefs.SetInt("2ServerTime20~22", 0);
						PlayerPrefs.SetInt("2ServerTime22~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("2ServerTime2~4", 1);
					}
					else if ((dateNowHour > 4) && (dateNowHour <= 6) && PlayerPrefs.GetInt("2ServerTime4~6") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime2~4", 0);
						PlayerPrefs.SetInt("2ServerTime0~2", 0);
						PlayerPrefs.SetInt("2ServerTime6~8", 0);
						PlayerPrefs.SetInt("2ServerTime8~10", 0);
						PlayerPrefs.SetInt("2ServerTime10~12", 0);
						PlayerPrefs.SetInt("2ServerTime12~14", 0);
						PlayerPrefs.SetInt("2ServerTime14~16", 0);
						PlayerPrefs.SetInt("2ServerTime16~18", 0);
						PlayerPrefs.SetInt("2ServerTime18~20", 0);
						PlayerPrefs.SetInt("2ServerTime20~22", 0);
						PlayerPrefs.SetInt("2ServerTime22~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("2ServerTime4~6", 1);
					}
					else if ((dateNowHour > 6) && (dateNowHour <= 8) && PlayerPrefs.GetInt("2ServerTime6~8") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime2~4", 0);
						PlayerPrefs.SetInt("2ServerTime0~2", 0);
						PlayerPrefs.SetInt("2ServerTime4~6", 0);
						PlayerPrefs.SetInt("2ServerTime8~10", 0);
						PlayerPrefs.SetInt("2ServerTime10~12", 0);
						PlayerPrefs.SetInt("2ServerTime12~14", 0);
						PlayerPrefs.SetInt("2ServerTime14~16", 0);
						PlayerPrefs.SetInt("2ServerTime16~18", 0);
						PlayerPrefs.SetInt("2ServerTime18~20", 0);
						PlayerPrefs.SetInt("2ServerTime20~22", 0);
						PlayerPrefs.SetInt("2ServerTime22~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("2ServerTime6~8", 1);
					}
					else if ((dateNowHour > 8) && (dateNowHour <= 10) && PlayerPrefs.GetInt("2ServerTime8~10") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime2~4", 0);
						PlayerPrefs.SetInt("2ServerTime0~2", 0);
						PlayerPrefs.SetInt("2ServerTime4~6", 0);
						PlayerPrefs.SetInt("2ServerTime6~8", 0);
						PlayerPrefs.SetInt("2ServerTime10~12", 0);
						PlayerPrefs.SetInt("2ServerTime12~14", 0);
						PlayerPrefs.SetInt("2ServerTime14~16", 0);
						PlayerPrefs.SetInt("2ServerTime16~18", 0);
						PlayerPrefs.SetInt("2ServerTime18~20", 0);
						PlayerPrefs.SetInt("2ServerTime20~22", 0);
						PlayerPrefs.SetInt("2ServerTime22~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("2ServerTime8~10", 1);
					}
					else if ((dateNowHour > 10) && (dateNowHour <= 12) && PlayerPrefs.GetInt("2ServerTime10~12") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime2~4", 0);
						PlayerPrefs.SetInt("2ServerTime0~2", 0);
						PlayerPrefs.SetInt("2ServerTime4~6", 0);
						PlayerPrefs.SetInt("2ServerTime6~8", 0);
						PlayerPrefs.SetInt("2ServerTime8~10", 0);
						PlayerPrefs.SetInt("2ServerTime12~14", 0);
						PlayerPrefs.SetInt("2ServerTime14~16", 0);
						PlayerPrefs.SetInt("2ServerTime16~18", 0);
						PlayerPrefs.SetInt("2ServerTime18~20", 0);
						PlayerPrefs.SetInt("2ServerTime20~22", 0);
						PlayerPrefs.SetInt("2ServerTime22~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("2ServerTime10~12", 1);
					}
					else if ((dateNowHour > 12) && (dateNowHour <= 14) && PlayerPrefs.GetInt("2ServerTime12~14") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime2~4", 0);
						PlayerPrefs.SetInt("2ServerTime0~2", 0);
						PlayerPrefs.SetInt("2ServerTime4~6", 0);
						PlayerPrefs.SetInt("2ServerTime6~8", 0);
						PlayerPrefs.SetInt("2ServerTime8~10", 0);
						PlayerPrefs.SetInt("2ServerTime10~12", 0);
						PlayerPrefs.SetInt("2ServerTime14~16", 0);
						PlayerPrefs.SetInt("2ServerTime16~18", 0);
						PlayerPrefs.SetInt("2ServerTime18~20", 0);
						PlayerPrefs.SetInt("2ServerTime20~22", 0);
						PlayerPrefs.SetInt("2ServerTime22~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("2ServerTime12~14", 1);
					}
					else if ((dateNowHour > 14) && (dateNowHour <= 16) && PlayerPrefs.GetInt("2ServerTime14~16") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime2~4", 0);
						PlayerPrefs.SetInt("2ServerTime0~2", 0);
						PlayerPrefs.SetInt("2ServerTime4~6", 0);
						PlayerPrefs.SetInt("2ServerTime6~8", 0);
						PlayerPrefs.SetInt("2ServerTime8~10", 0);
						PlayerPrefs.SetInt("2ServerTime10~12", 0);
						PlayerPrefs.SetInt("2ServerTime12~14", 0);
						PlayerPrefs.SetInt("2ServerTime16~18", 0);
						PlayerPrefs.SetInt("2ServerTime18~20", 0);
						PlayerPrefs.SetInt("2ServerTime20~22", 0);
						PlayerPrefs.SetInt("2ServerTime22~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("2ServerTime14~16", 1);
					}
					else if ((dateNowHour > 16) && (dateNowHour <= 18) && PlayerPrefs.GetInt("2ServerTime16~18") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime2~4", 0);
						PlayerPrefs.SetInt("2ServerTime0~2", 0);
						PlayerPrefs.SetInt("2ServerTime4~6", 0);
						PlayerPrefs.SetInt("2ServerTime6~8", 0);
						PlayerPrefs.SetInt("2ServerTime8~10", 0);
						PlayerPrefs.SetInt("2ServerTime10~12", 0);
						PlayerPrefs.SetInt("2ServerTime12~14", 0);
						PlayerPrefs.SetInt("2ServerTime14~16", 0);
						PlayerPrefs.SetInt("2ServerTime18~20", 0);
						PlayerPrefs.SetInt("2ServerTime20~22", 0);
						PlayerPrefs.SetInt("2ServerTime22~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("2ServerTime16~18", 1);
					}
					else if ((dateNowHour > 18) && (dateNowHour <= 20) && PlayerPrefs.GetInt("2ServerTime18~20") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime2~4", 0);
						PlayerPrefs.SetInt("2ServerTime0~2", 0);
						PlayerPrefs.SetInt("2ServerTime4~6", 0);
						PlayerPrefs.SetInt("2ServerTime6~8", 0);
						PlayerPrefs.SetInt("2ServerTime8~10", 0);
						PlayerPrefs.SetInt("2ServerTime10~12", 0);
						PlayerPrefs.SetInt("2ServerTime12~14", 0);
						PlayerPrefs.SetInt("2ServerTime14~16", 0);
						PlayerPrefs.SetInt("2ServerTime16~18", 0);
						PlayerPrefs.SetInt("2ServerTime20~22", 0);
						PlayerPrefs.SetInt("2ServerTime22~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("2ServerTime18~20", 1);
					}
					else if ((dateNowHour > 20) && (dateNowHour <= 22) && PlayerPrefs.GetInt("2ServerTime20~22") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime2~4", 0);
						PlayerPrefs.SetInt("2ServerTime0~2", 0);
						PlayerPrefs.SetInt("2ServerTime4~6", 0);
						PlayerPrefs.SetInt("2ServerTime6~8", 0);
						PlayerPrefs.SetInt("2ServerTime8~10", 0);
						PlayerPrefs.SetInt("2ServerTime10~12", 0);
						PlayerPrefs.SetInt("2ServerTime12~14", 0);
						PlayerPrefs.SetInt("2ServerTime14~16", 0);
						PlayerPrefs.SetInt("2ServerTime16~18", 0);
						PlayerPrefs.SetInt("2ServerTime18~20", 0);
						PlayerPrefs.SetInt("2ServerTime22~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("2ServerTime20~22", 1);
					}
					else if ((dateNowHour > 22) && (dateNowHour <= 23) && (dateNowMinute <= 59) && PlayerPrefs.GetInt("2ServerTime22~24") == 0)
					{
						PlayerPrefs.SetInt("2ServerTime2~4", 0);
						PlayerPrefs.SetInt("2ServerTime0~2", 0);
						PlayerPrefs.SetInt("2ServerTime4~6", 0);
						PlayerPrefs.SetInt("2ServerTime6~8", 0);
						PlayerPrefs.SetInt("2ServerTime8~10", 0);
						PlayerPrefs.SetInt("2ServerTime10~12", 0);
						PlayerPrefs.SetInt("2ServerTime12~14", 0);
						PlayerPrefs.SetInt("2ServerTime14~16", 0);
						PlayerPrefs.SetInt("2ServerTime16~18", 0);
						PlayerPrefs.SetInt("2ServerTime18~20", 0);
						PlayerPrefs.SetInt("2ServerTime20~22", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("2ServerTime22~24", 1);
					}
				}
				// Three-hour slots with the same once-per-slot flags: hours 0 to 3 use 0~3, then 4
				// to 6, 7 to 9 and so on, with 22 and 23 using 21~24. For example, hour 10 sets
				// 3ServerTime9~12.
				if (openGiftBag == "3")
				{
					if ((dateNowHour >= 0) && (dateNowHour <= 3) && PlayerPrefs.GetInt("3ServerTime0~3") == 0)
					{
						PlayerPrefs.SetInt("3ServerTime3~6", 0);
						PlayerPrefs.SetInt("3ServerTime6~9", 0);
						PlayerPrefs.SetInt("3ServerTime9~12", 0);
						PlayerPrefs.SetInt("3ServerTime12~15", 0);
						PlayerPrefs.SetInt("3ServerTime15~18", 0);
						PlayerPrefs.SetInt("3ServerTime18~21", 0);
						PlayerPrefs.SetInt("3ServerTime21~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("3ServerTime0~3", 1);
					}
					else if ((dateNowHour > 3) && (dateNowHour <= 6) && PlayerPrefs.GetInt("3ServerTime3~6") == 0)
					{
						PlayerPrefs.SetInt("3ServerTime0~3", 0);
						PlayerPrefs.SetInt("3ServerTime6~9", 0);
						PlayerPrefs.SetInt("3ServerTime9~12", 0);
						PlayerPrefs.SetInt("3ServerTime12~15", 0);
						PlayerPrefs.SetInt("3ServerTime15~18", 0);
						PlayerPrefs.SetInt("3ServerTime18~21", 0);
						PlayerPrefs.SetInt("3ServerTime21~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("3ServerTime3~6", 1);
					}
					else if ((dateNowHour > 6) && (dateNowHour <= 9) && PlayerPrefs.GetInt("3ServerTime6~9") == 0)
					{
						PlayerPrefs.SetInt("3ServerTime3~6", 0);
						PlayerPrefs.SetInt("3ServerTime0~3", 0);
						PlayerPrefs.SetInt("3ServerTime9~12", 0);
						PlayerPrefs.SetInt("3ServerTime12~15", 0);
						PlayerPrefs.SetInt("3ServerTime15~18", 0);
						PlayerPrefs.SetInt("3ServerTime18~21", 0);
						PlayerPrefs.SetInt("3ServerTime21~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("3ServerTime6~9", 1);
					}
					else if ((dateNowHour > 9) && (dateNowHour <= 12) && PlayerPrefs.GetInt("3ServerTime9~12") == 0)
					{
						PlayerPrefs.SetInt("3ServerTime3~6", 0);
						PlayerPrefs.SetInt("3ServerTime0~3", 0);
						PlayerPrefs.SetInt("3ServerTime6~9", 0);
						PlayerPrefs.SetInt("3ServerTime12~15", 0);
						PlayerPrefs.SetInt("3ServerTime15~18", 0);
						PlayerPrefs.SetInt("3ServerTime18~21", 0);
						PlayerPrefs.SetInt("3ServerTime21~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("3ServerTime9~12", 1);
					}
					else if ((dateNowHour > 12) && (dateNowHour <= 15) && PlayerPrefs.GetInt("3ServerTime12~15") == 0)
					{
						PlayerPrefs.SetInt("3ServerTime3~6", 0);
						PlayerPrefs.SetInt("3ServerTime0~3", 0);
						PlayerPrefs.SetInt("3ServerTime6~9", 0);
						PlayerPrefs.SetInt("3ServerTime9~12", 0);
						PlayerPrefs.SetInt("3ServerTime15~18", 0);
						PlayerPrefs.SetInt("3ServerTime18~21", 0);
						PlayerPrefs.SetInt("3ServerTime21~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("3ServerTime12~15", 1);
					}
					else if ((dateNowHour > 15) && (dateNowHour <= 18) && PlayerPrefs.GetInt("3ServerTime15~18") == 0)
					{
						PlayerPrefs.SetInt("3ServerTime3~6", 0);
						PlayerPrefs.SetInt("3ServerTime0~3", 0);
						PlayerPrefs.SetInt("3ServerTime6~9", 0);
						PlayerPrefs.SetInt("3ServerTime9~12", 0);
						PlayerPrefs.SetInt("3ServerTime12~15", 0);
						PlayerPrefs.SetInt("3ServerTime18~21", 0);
						PlayerPrefs.SetInt("3ServerTime21~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("3ServerTime15~18", 1);
					}
					else if ((dateNowHour > 18) && (dateNowHour <= 21) && PlayerPrefs.GetInt("3ServerTime18~21") == 0)
					{
						PlayerPrefs.SetInt("3ServerTime3~6", 0);
						PlayerPrefs.SetInt("3ServerTime0~3", 0);
						PlayerPrefs.SetInt("3ServerTime6~9", 0);
						PlayerPrefs.SetInt("3ServerTime9~12", 0);
						PlayerPrefs.SetInt("3ServerTime12~15", 0);
						PlayerPrefs.SetInt("3ServerTime15~18", 0);
						PlayerPrefs.SetInt("3ServerTime21~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("3ServerTime18~21", 1);
					}
					else if ((dateNowHour > 21) && (dateNowHour <= 23) && (dateNowMinute <= 59) && PlayerPrefs.GetInt("3ServerTime21~24") == 0)
					{
						PlayerPrefs.SetInt("3ServerTime3~6", 0);
						PlayerPrefs.SetInt("3ServerTime0~3", 0);
						PlayerPrefs.SetInt("3ServerTime6~9", 0);
						PlayerPrefs.SetInt("3ServerTime9~12", 0);
						PlayerPrefs.SetInt("3ServerTime12~15", 0);
						PlayerPrefs.SetInt("3ServerTime15~18", 0);
						PlayerPrefs.SetInt("3ServerTime18~21", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("3ServerTime21~24", 1);
					}
				}
				// Four-hour slots: 0 to 4, 5 to 8, 9 to 12, 13 to 16, 17 to 20 and 21 to 23. For
				// example, 16:45 uses 4ServerTime12~16.
				if (openGiftBag == "4")
				{
					if ((dateNowHour >= 0) && (dateNowHour <= 4) && PlayerPrefs.GetInt("4ServerTime0~4") == 0)
					{
						PlayerPrefs.SetInt("4ServerTime4~8", 0);
						PlayerPrefs.SetInt("4ServerTime8~12", 0);
						PlayerPrefs.SetInt("4ServerTime12~16", 0);
						PlayerPrefs.SetInt("4ServerTime16~20", 0);
						PlayerPrefs.SetInt("4ServerTime20~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("4ServerTime0~4", 1);
					}
					else if ((dateNowHour > 4) && (dateNowHour <= 8) && PlayerPrefs.GetInt("4ServerTime4~8") == 0)
					{
						PlayerPrefs.SetInt("4ServerTime0~4", 0);
						PlayerPrefs.SetInt("4ServerTime8~12", 0);
						PlayerPrefs.SetInt("4ServerTime12~16", 0);
						PlayerPrefs.SetInt("4ServerTime16~20", 0);
						PlayerPrefs.SetInt("4ServerTime20~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("4ServerTime4~8", 1);
					}
					else if ((dateNowHour > 8) && (dateNowHour <= 12) && PlayerPrefs.GetInt("4ServerTime8~12") == 0)
					{
						PlayerPrefs.SetInt("4ServerTime0~4", 0);
						PlayerPrefs.SetInt("4ServerTime4~8", 0);
						PlayerPrefs.SetInt("4ServerTime12~16", 0);
						PlayerPrefs.SetInt("4ServerTime16~20", 0);
						PlayerPrefs.SetInt("4ServerTime20~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("4ServerTime8~12", 1);
					}
					else if ((dateNowHour > 12) && (dateNowHour <= 16) && PlayerPrefs.GetInt("4ServerTime12~16") == 0)
					{
						PlayerPrefs.SetInt("4ServerTime0~4", 0);
						PlayerPrefs.SetInt("4ServerTime4~8", 0);
						PlayerPrefs.SetInt("4ServerTime8~12", 0);
						PlayerPrefs.SetInt("4ServerTime16~20", 0);
						PlayerPrefs.SetInt("4ServerTime20~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("4ServerTime12~16", 1);
					}
					else if ((dateNowHour > 16) && (dateNowHour <= 20) && PlayerPrefs.GetInt("4ServerTime16~20") == 0)
					{
						PlayerPrefs.SetInt("4ServerTime0~4", 0);
						PlayerPrefs.SetInt("4ServerTime4~8", 0);
						PlayerPrefs.SetInt("4ServerTime8~12", 0);
						PlayerPrefs.SetInt("4ServerTime12~16", 0);
						PlayerPrefs.SetInt("4ServerTime20~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("4ServerTime16~20", 1);
					}
					else if ((dateNowHour > 20) && (dateNowHour <= 23) && (dateNowMinute <= 59) && PlayerPrefs.GetInt("4ServerTime20~24") == 0)
					{
						PlayerPrefs.SetInt("4ServerTime0~4", 0);
						PlayerPrefs.SetInt("4ServerTime4~8", 0);
						PlayerPrefs.SetInt("4ServerTime8~12", 0);
						PlayerPrefs.SetInt("4ServerTime12~16", 0);
						PlayerPrefs.SetInt("4ServerTime16~20", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("4ServerTime20~24", 1);
					}
				}
				// Six-hour slots: 0 to 6, 7 to 12, 13 to 18 and 19 to 23, each clearing the other
				// three flags.
				if (openGiftBag == "6")
				{
					if ((dateNowHour >= 0) && (dateNowHour <= 6) && PlayerPrefs.GetInt("6ServerTime0~6") == 0)
					{
						PlayerPrefs.SetInt("6ServerTime6~12", 0);
						PlayerPrefs.SetInt("6ServerTime12~18", 0);
						PlayerPrefs.SetInt("6ServerTime18~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("6ServerTime0~6", 1);
					}
					else if ((dateNowHour > 6) && (dateNowHour <= 12) && PlayerPrefs.GetInt("6ServerTime6~12") == 0)
					{
						PlayerPrefs.SetInt("6ServerTime0~6", 0);
						PlayerPrefs.SetInt("6ServerTime12~18", 0);
						PlayerPrefs.SetInt("6ServerTime18~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("6ServerTime6~12", 1);
					}
					else if ((dateNowHour > 12) && (dateNowHour <= 18) && PlayerPrefs.GetInt("6ServerTime12~18") == 0)
					{
						PlayerPrefs.SetInt("6ServerTime0~6", 0);
						PlayerPrefs.SetInt("6ServerTime6~12", 0);
						PlayerPrefs.SetInt("6ServerTime18~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("6ServerTime12~18", 1);
					}
					else if ((dateNowHour > 18) && (dateNowHour <= 23) && PlayerPrefs.GetInt("6ServerTime18~24") == 0)
					{
						PlayerPrefs.SetInt("6ServerTime0~6", 0);
						PlayerPrefs.SetInt("6ServerTime6~12", 0);
						PlayerPrefs.SetInt("6ServerTime12~18", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("6ServerTime18~24", 1);
					}
				}
				// Eight-hour slots: 0 to 8, 9 to 16 and 17 to 23.
				if (openGiftBag == "8")
				{
					if ((dateNowHour >= 0) && (dateNowHour <= 8) && PlayerPrefs.GetInt("8ServerTime0~8") == 0)
					{
						PlayerPrefs.SetInt("8ServerTime8~16", 0);
						PlayerPrefs.SetInt("8ServerTime16~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("8ServerTime0~8", 1);
					}
					else if ((dateNowHour > 8) && (dateNowHour <= 16) && PlayerPrefs.GetInt("8ServerTime8~16") == 0)
					{
						PlayerPrefs.SetInt("8ServerTime0~8", 0);
						PlayerPrefs.SetInt("8ServerTime16~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("8ServerTime8~16", 1);
					}
					else if ((dateNowHour > 16) && (dateNowHour <= 23) && (dateNowMinute <= 59) && PlayerPrefs.GetInt("8ServerTime16~24") == 0)
					{
						PlayerPrefs.SetInt("8ServerTime0~8", 0);
						PlayerPrefs.SetInt("8ServerTime8~16", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("8ServerTime16~24", 1);
					}
				}
				// Two slots: hours 0 to 12 and 13 to 23. Hour 12 still uses the 0~12 flag.
				if (openGiftBag == "12")
				{
					if ((dateNowHour >= 0) && (dateNowHour <= 12) && PlayerPrefs.GetInt("12ServerTime0~12") == 0)
					{
						PlayerPrefs.SetInt("12ServerTime12~24", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("12ServerTime0~12", 1);
					}
					else if ((dateNowHour > 12) && (dateNowHour <= 23) && (dateNowMinute <= 59) && PlayerPrefs.GetInt("12ServerTime12~24") == 0)
					{
						PlayerPrefs.SetInt("12ServerTime0~12", 0);
						OpenChangPlayGiftBag();
						PlayerPrefs.SetInt("12ServerTime12~24", 1);
					}
				}
			}
		}
		// Cleared on every Start that gets past the interval parse, whether or not a gift slot
		// fired.
		GameManager.loadLevel = string.Empty;
	}

	void OnEnable()
	{
		// Subscribing only while enabled lets a stamina purchase redraw the label at once;
		// OnDisable removes the same handler, so a hidden or destroyed panel is not called.
		UnityHelper.OnBuyVitSuccess += refreshVit;
	}

	void OnDisable()
	{
		UnityHelper.OnBuyVitSuccess -= refreshVit;
	}

	/// <summary>
	/// Builds the level label from Show_Unlock_Index with ten levels per world. Index 13 gives
	/// world 2, level 13 - 10 + 1 = 4, shown as 2-4. Index 40 and above matches no branch and
	/// leaves the text unchanged.
	/// </summary>
	public void changeTitle()
	{
		int isOpenVitGuide = PlayerPrefs.GetInt("isOpenVitGuide", 0);
		if (isOpenVitGuide != 0)
		{
			// The shift is relative to the current position, so each call made while
			// isOpenVitGuide is nonzero moves the label another 130 units left; two calls move it
			// 260.
			curLevel.transform.localPosition = new Vector3(curLevel.transform.localPosition.x - 130, curLevel.transform.localPosition.y, curLevel.transform.localPosition.z);
		}

		int Show_Unlock_Index = PlayerPrefs.GetInt("Show_Unlock_Index", 0);

		if (Show_Unlock_Index < 10)
		{
			// Index 0 shows 1-1.
			curLevel.text = " 挑战关卡: 1-" + (Show_Unlock_Index + 1);
		}
		else if (Show_Unlock_Index < 20)
		{
			curLevel.text = " 挑战关卡: 2-" + (Show_Unlock_Index - 10 + 1);
		}
		else if (Show_Unlock_Index < 30)
		{
			curLevel.text = " 挑战关卡: 3-" + (Show_Unlock_Index - 20 + 1);
		}
		else if (Show_Unlock_Index < 40)
		{
			curLevel.text = " 挑战关卡: 4-" + (Show_Unlock_Index - 30 + 1);
		}
	}

	// 刷新体力值显示
	public void refreshVit()
	{
		int isOpenVitGuide = PlayerPrefs.GetInt("isOpenVitGuide", 0);
		// Any other guide state, including the default 0, leaves the label untouched.
		if (isOpenVitGuide == 1 || isOpenVitGuide == 2)
		{
			// 15 is used when VitValue has never been saved.
			int vitString = PlayerPrefs.GetInt("VitValue", 15);
			VitValue.text = vitString + "";
		}
	}

	//判断时间
	public void CheckTime(int CurrentTime)
	{
		//如果超出24小时
		if (CurrentTime > 24)
		{
			// Only one day is subtracted: 27 stores 3 in TimeSun and 50 stores 26, while values up
			// to 24 store nothing.
			int Time = CurrentTime - 24;
			Debug.Log("超出时间：" + CurrentTime + "，时间归位：" + Time);
			PlayerPrefs.SetInt("TimeSun", Time);
		}
	}

	/// <summary>
	/// 打开随机礼包.
	/// </summary>
	public void OpenChangPlayGiftBag()
	{
		// A missing 1fenlibao counts as "0".
		String giftBagOpen = PlayerPrefs.GetString("1fenlibao");
		if ((giftBagOpen == string.Empty) || (giftBagOpen == null))
		{
			giftBagOpen = "0";
		}

		// Same game-id gate as in Start, plus the literal text "null".
		if (UnityHelper.Current_GameID != "zy001" && UnityHelper.Current_GameID != "zy002" && UnityHelper.Current_GameID != "zy003" && UnityHelper.Current_GameID != "null")
		{
			// By operator precedence, this test passes only when the item6 key is not "true", the
			// item15 key is not "1", and the item9, item10 and item11 keys are not all 1. Once
			// those hold, the first group is already met.
			if ((PlayerPrefs.GetString("com.alvara.manuganu2.item6") != "true" || PlayerPrefs.GetString("com.alvara.manuganu2.item8") != "true" || PlayerPrefs.GetString("com.alvara.manuganu2.item15") != "1") &&
				!(PlayerPrefs.GetInt("com.alvara.manuganu2.item9") == 1 && PlayerPrefs.GetInt("com.alvara.manuganu2.item10") == 1 && PlayerPrefs.GetInt("com.alvara.manuganu2.item11") == 1 || (PlayerPrefs.GetString("com.alvara.manuganu2.item6") == "true" || PlayerPrefs.GetString("com.alvara.manuganu2.item15") == "1")))
			{
				// Within that test item15 is not "1" and item6 is not "true", so the check inside
				// holds and both branches open the same dialog; the 1fenlibao value only picks
				// which branch runs.
				if (PlayerPrefs.GetString("com.alvara.manuganu2.item15") != "1" && giftBagOpen == "0")
				{
					if ((PlayerPrefs.GetInt("com.alvara.manuganu2.item9") != 1 && PlayerPrefs.GetInt("com.alvara.manuganu2.item10") != 1 && PlayerPrefs.GetInt("com.alvara.manuganu2.item11") != 1 || PlayerPrefs.GetString("com.alvara.manuganu2.item6") != "true"))
					{
						UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.RandomPackageDialog);
					}
				}
				else
				{
					// Reached when 1fenlibao holds anything other than "0".
					UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.RandomPackageDialog);
				}
			}
		}
	}

	// 过关第1组
	public void Gate1OnClick()
	{
		// Each GateNOnClick forwards to gateClick[N-1], so Gate1 uses index 0 and Gate10 uses
		// index 9.
		gateClick[0].Click();
	}

	//第2组
	public void Gate2OnClick()
	{
		gateClick[1].Click();
	}

	//第3组
	public void Gate3OnClick()
	{
		gateClick[2].Click();
	}

	//第4组
	public void Gate4OnClick()
	{
		gateClick[3].Click();
	}

	//第5组
	public void Gate5OnClick()
	{
		gateClick[4].Click();
	}

	//第6组
	public void Gate6OnClick()
	{
		gateClick[5].Click();
	}

	//第7组
	public void Gate7OnClick()
	{
		gateClick[6].Click();
	}

	//第8组
	public void Gate8OnClick()
	{
		gateClick[7].Click();
	}

	//第9组
	public void Gate9OnClick()
	{
		gateClick[8].Click();
	}

	//第10组
	public void Gate10OnClick()
	{
		gateClick[9].Click();
	}

	/// <summary>
	/// 保证满星
	/// </summary>
	public void FullStar()
	{
		// Finds the first world whose total star count is 0 and fills the world before it. If
		// world 2 is the first at 0, iGate is 1 and levels 1 to 10 are filled.
		int iGate = 0;
		if (GetSaveData.world_1_TotalStar == 0)
		{
			// If world 1 is at 0, iGate is 0; FullStar1 ignores that, so nothing is written.
			iGate = 0;
		}
		else if (GetSaveData.world_2_TotalStar == 0)
		{
			iGate = 1;
		}
		else if (GetSaveData.world_3_TotalStar == 0)
		{
			iGate = 2;
		}
		else if (GetSaveData.world_4_TotalStar == 0)
		{
			iGate = 3;
		}
		else
		{
			// With all four totals nonzero, iGate is 4 and levels 31 to 40 are filled.
			iGate = 4;
		}
		FullStar1(iGate);
	}


	/// <summary>
	/// Only iGate values 1–4 write anything. For 0 this does nothing. Each level of world iGate gets
	/// all three objective success keys set to 1: for iGate 2 that is levels 11 to 20.
	/// </summary>
	private void FullStar1(int iGate)
	{
		if (iGate == 1)
		{
			for (int i = 0; i < 10; i++)
			{
				// As i runs from 0 to 9, the level number runs from (iGate - 1) * 10 + 1 to iGate
				// * 10, so iGate 1 writes Level_1 to Level_10.
				int j = (iGate - 1) * 10 + i + 1;
				string level = "Level_" + (j).ToString();
				// Keys take the form Level_7_Objective_1_Success, one per objective, so each level
				// gets three writes.
				PlayerPrefs.SetInt(level + "_Objective_1_Success", 1);
				PlayerPrefs.SetInt(level + "_Objective_2_Success", 1);
				PlayerPrefs.SetInt(level + "_Objective_3_Success", 1);
			}
		}
		else if (iGate == 2)
		{
			for (int i = 0; i < 10; i++)
			{
				int j = (iGate - 1) * 10 + i + 1;
				string level = "Level_" + (j).ToString();
				PlayerPrefs.SetInt(level + "_Objective_1_Success", 1);
				PlayerPrefs.SetInt(level + "_Objective_2_Success", 1);
				PlayerPrefs.SetInt(level + "_Objective_3_Success", 1);
			}
		}
		else if (iGate == 3)
		{
			for (int i = 0; i < 10; i++)
			{
				int j = (iGate - 1) * 10 + i + 1;
				string level = "Level_" + (j).ToString();
				PlayerPrefs.SetInt(level + "_Objective_1_Success", 1);
				PlayerPrefs.SetInt(level + "_Objective_2_Success", 1);
				PlayerPrefs.SetInt(level + "_Objective_3_Success", 1);
			}
		}
		else if (iGate == 4)
		{
			for (int i = 0; i < 10; i++)
			{
				int j = (iGate - 1) * 10 + i + 1;
				string level = "Level_" + (j).ToString();
				PlayerPrefs.SetInt(level + "_Objective_1_Success", 1);
				PlayerPrefs.SetInt(level + "_Objective_2_Success", 1);
				PlayerPrefs.SetInt(level + "_Objective_3_Success", 1);
			}
		}
	}
}
