using UnityEngine;
using System;
using System.Collections;
using Assets.Scripts.UGUIScripts.InGameScript;

/// <summary>
/// The level's state and flow. The level comes from the scene name "Level_N"; the run starts on the
/// first tap, each death takes a life and respawns the player or offers a revive, and the finish
/// saves the objectives before the result panel opens.
/// </summary>
public class GameManager : UnitySingleton<GameManager>
{
	public static string inGameSelectModel;
	public static string inGameSelectSkin;
	public static string loadLevel;
	public static bool isUnlockLevel;
	public static int paragraphicType;

	public static event Action OnStartToRun;
	public static event Action OnResetCharacter;
	public static event Action OnLoadLevel;

	public int lifeCount;
	public int MaxLifeCount;
	public int blueStoneCount;
	public int medallionCount;
	public float passedTime;

	public bool objective_Time;
	public bool objective_BlueCoin;
	public bool objective_RedCoin;

	public bool isShowPause;
	public bool reachFinish;
	public bool gameHasPaused;
	public bool levelHasStarted;

	private bool _isDead;

	public string levelName
	{
		get { return Application.loadedLevelName; }
	}

	/// <summary>
	/// N of "Level_N"; 0 outside a level.
	/// </summary>
	public int levelId
	{
		get
		{
			int id;
			string[] parts = levelName.Split('_');
			return parts.Length > 1 && int.TryParse(parts[1], out id) ? id : 0;
		}
	}

	private void OnEnable()
	{
		DeathTrigger.OnPlayerIsDead += PlayerIsDead;
		CheckForWrongFalling.OnSelfEliminatePlayer += PlayerIsDead;
		EndOfLevelTrigger.OnEndOfLevel += EndOfLevel;
		MedallionCollect.OnCollectedMedallion += CollectMedallion;
	}

	private void OnDisable()
	{
		DeathTrigger.OnPlayerIsDead -= PlayerIsDead;
		CheckForWrongFalling.OnSelfEliminatePlayer -= PlayerIsDead;
		EndOfLevelTrigger.OnEndOfLevel -= EndOfLevel;
		MedallionCollect.OnCollectedMedallion -= CollectMedallion;
	}

	private void Start()
	{
		if (levelId > 0 && OnLoadLevel != null)
			OnLoadLevel();
	}

	private void Update()
	{
		if (levelId == 0)
			return;
		// The player waits at the start until the first tap; the clock runs from then to the finish.
		if (!levelHasStarted)
		{
			if (Input.GetMouseButtonDown(0) && !gameHasPaused)
			{
				levelHasStarted = true;
				if (OnStartToRun != null)
					OnStartToRun();
			}
		}
		else if (!reachFinish)
		{
			passedTime += Time.deltaTime;
		}
	}

	private void CollectMedallion()
	{
		if (PlayerIncrease.instance != null)
			PlayerIncrease.instance.mPlayer_Increase(medallionCount);
	}

	/// <summary>
	/// Takes a life and drops the medallions; with a life left the player comes back after a short
	/// wait, otherwise the revive offer opens.
	/// </summary>
	private void PlayerIsDead()
	{
		if (_isDead || reachFinish)
			return;
		_isDead = true;
		lifeCount--;
		if (LifeCountBar.Instence != null)
			LifeCountBar.Instence.RefReshLifeBar();
		if (PlayerIncrease.instance != null)
			PlayerIncrease.instance.Player_Death(medallionCount);

		if (lifeCount > 0)
			StartCoroutine(ResetCharacter());
		else
			UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.RevivePanel, false);
	}

	private IEnumerator ResetCharacter()
	{
		yield return new WaitForSeconds(2f);
		_isDead = false;
		if (OnResetCharacter != null)
			OnResetCharacter();
	}

	/// <summary>
	/// Saves the objectives met (time, blue stones, the three medallions) and the blue stones won,
	/// then opens the result panel.
	/// </summary>
	private void EndOfLevel()
	{
		if (reachFinish)
			return;
		reachFinish = true;
		objective_Time = passedTime <= LoadObjectiveXMLData.LoadFromXml(levelName, "time");
		objective_BlueCoin = blueStoneCount >= LoadObjectiveXMLData.LoadFromXml(levelName, "blueStone");
		objective_RedCoin = medallionCount >= 3;
		SaveObjective(1, objective_Time);
		SaveObjective(2, objective_BlueCoin);
		SaveObjective(3, objective_RedCoin);

		int multiple = ItemManager.instance.mDoubleGoldCoinType == ItemManager.DoubleGoldCoinType.DoubleGoldCoin ? 2 : 1;
		PlayerPrefs.SetInt("totalBlueCoins", PlayerPrefs.GetInt("totalBlueCoins") + blueStoneCount * multiple);

		UIInGameInstantiate.instance.PauseOrEnd();
	}

	// A star once won stays won.
	private void SaveObjective(int id, bool success)
	{
		if (success)
			PlayerPrefs.SetInt(levelName + "_Objective_" + id + "_Success", 1);
	}

	public void SetNextLevelUnLock()
	{
		int next = levelId + 1;
		if (next <= 40 && PlayerPrefs.GetInt("Level_" + next + "_Unlock", 0) != 1)
		{
			PlayerPrefs.SetInt("Level_" + next + "_Unlock", 1);
			PlayerPrefs.SetInt("Show_Unlock_Index", levelId);
			isUnlockLevel = true;
		}
	}

	/// <summary>
	/// Stamina: demo levels (and the menu after the last level) are free, any other level costs one "VitValue" (15 at first) and turns on
	/// the stamina guide. True means too little is left: the buy dialog opens and the caller stops.
	/// </summary>
	public bool TryConsumeVit(int levelId)
	{
		if (isDemoLevel(levelId) || levelId > 40)
			return false;
		if (PlayerPrefs.GetInt("isOpenVitGuide", 0) == 0)
			PlayerPrefs.SetInt("isOpenVitGuide", 1);
		int vit = PlayerPrefs.GetInt("VitValue", 15);
		if (vit < 1)
		{
			UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.VitBuyPanel);
			return true;
		}
		PlayerPrefs.SetInt("VitValue", vit - 1);
		return false;
	}

	/// <summary>
	/// The always-open levels 1-3 of each world.
	/// </summary>
	public bool isDemoLevel(int levelId)
	{
		return levelId >= 1 && levelId <= 40 && levelId % 10 >= 1 && levelId % 10 <= 3;
	}

	/// <summary>
	/// True when the level was left unfinished past the demo levels; show opens the role guide.
	/// </summary>
	public bool isFailBuyRoleGuide(int levelId, bool show)
	{
		bool fail = !reachFinish && !isDemoLevel(levelId);
		if (fail && show)
			UGUIManager.Instance.SingleOpenDialog(UGUIManager.DialogType.BuyRoleGuidePanel);
		return fail;
	}

	public void RestartLevel()
	{
		Application.LoadLevel(levelName);
	}

	public void LoadMainMenu()
	{
		Application.LoadLevel("MainMenu_0");
	}

	public void LoadNextLevel()
	{
		Application.LoadLevel(levelId < 40 ? "Level_" + (levelId + 1) : "MainMenu_0");
	}
}
