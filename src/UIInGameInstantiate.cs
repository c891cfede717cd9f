using UnityEngine;
using System;

/// <summary>
/// Opens the play overlay when the level starts, and the pause panel or, once the finish is
/// reached, the result panel (both are EndPanel, told apart by GameManager.reachFinish).
/// </summary>
public class UIInGameInstantiate : MonoBehaviour
{
	public static UIInGameInstantiate instance;
	public static event Action<bool> TutorialsOnOff;

	/// <summary>
	/// The level's stars before this run.
	/// </summary>
	public int oldStarsNum;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		oldStarsNum = GetSaveData.LevelStar(UnitySingleton<GameManager>.Instance.levelName);
		UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.GamePanel, false);
	}

	public void PauseOrEnd()
	{
		GameManager gameManager = UnitySingleton<GameManager>.Instance;
		if (!gameManager.reachFinish)
		{
			// The countdown of GamePanel (UGUIManager.FinishCountdown) lets time run again.
			Time.timeScale = 0;
			gameManager.gameHasPaused = true;
		}
		if (TutorialsOnOff != null)
			TutorialsOnOff(false);
		UGUIManager.Instance.OpenDialog(UGUIManager.DialogType.EndPanel, false);
	}
}
