using UnityEngine;

/// <summary>
/// Stars read from the saved objectives: a level's star count is the number of its objectives 1 to
/// 3 saved as "&lt;levelName&gt;_Objective_N_Success" = 1. World n holds levels 10n-9 to 10n. The
/// totals are counted on every read.
/// </summary>
public static class GetSaveData
{
	/// <summary>
	/// Nothing in the game unlocks the ad-free mode, so it stays false.
	/// </summary>
	public static bool adFreeModeUnlocked;

	public static int totalStar
	{
		get { return WorldTotalStar(1, 40); }
	}

	public static int world_1_TotalStar
	{
		get { return WorldTotalStar(1, 10); }
	}

	public static int world_2_TotalStar
	{
		get { return WorldTotalStar(11, 20); }
	}

	public static int world_3_TotalStar
	{
		get { return WorldTotalStar(21, 30); }
	}

	public static int world_4_TotalStar
	{
		get { return WorldTotalStar(31, 40); }
	}

	/// <summary>
	/// Stars (0 to 3) of a level named "Level_N".
	/// </summary>
	public static int LevelStar(string levelName)
	{
		int stars = 0;
		for (int i = 1; i <= 3; i++)
		{
			if (PlayerPrefs.GetInt(levelName + "_Objective_" + i + "_Success", 0) == 1)
			{
				stars++;
			}
		}
		return stars;
	}

	/// <summary>
	/// Sum of the stars of levels first to last.
	/// </summary>
	public static int WorldTotalStar(int first, int last)
	{
		int sum = 0;
		for (int i = first; i <= last; i++)
		{
			sum += LevelStar("Level_" + i);
		}
		return sum;
	}
}
