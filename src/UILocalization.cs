using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI texts in Chinese ("zh_cn", the default) and English ("English"). They are read from
/// Resources/Localization.txt, one key a line: key, Chinese text and English text, split by tabs.
/// The chosen language is saved under "Language".
/// </summary>
public class UILocalization
{
	public static UILocalization instance = new UILocalization();

	private Dictionary<string, string[]> texts;

	public string currentLanguage
	{
		get { return PlayerPrefs.GetString("Language") == "English" ? "English" : "zh_cn"; }
	}

	/// <summary>
	/// The text of key in the current language, or the key itself when it is not in the file.
	/// </summary>
	public string Get(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string, string[]>();
			TextAsset file = Resources.Load("Localization") as TextAsset;
			foreach (string line in file.text.Split('\n'))
			{
				string[] fields = line.TrimEnd('\r').Split('\t');
				if (fields.Length == 3)
				{
					texts[fields[0]] = fields;
				}
			}
		}
		string[] text;
		if (!texts.TryGetValue(key, out text))
		{
			return key;
		}
		return currentLanguage == "zh_cn" ? text[1] : text[2];
	}

	/// <summary>
	/// Switches to "zh_cn" or "English"; texts set from here on use it.
	/// </summary>
	public void ChangeLanguage(string language)
	{
		PlayerPrefs.SetString("Language", language);
	}
}
