using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dialog prefabs that UGUIManager opens by DialogType, one list for every scene: the menu's
/// (MenuDialogs) and the level's (LevelDialogs). They are built once and kept, as prefabs are.
/// </summary>
public static class Dialogs
{
	static List<GameObject> prefabs;

	public static List<GameObject> Prefabs()
	{
		if (prefabs == null || prefabs.Exists(p => p == null))
		{
			prefabs = new List<GameObject>();
			MenuDialogs.Build(prefabs);
			LevelDialogs.Build(prefabs);
		}
		return prefabs;
	}
}
