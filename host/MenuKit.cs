using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short helpers for the main menu's scene and dialogs (MenuScene, MenuDialogs, MenuRoles).
/// </summary>
static class MenuKit
{
	public static GameObject Ui(Transform parent, string name, bool active = true)
	{
		GameObject go = global::Build.Ui(name, parent);
		go.SetActive(active);
		return go;
	}

	public static Text Txt(Transform parent, string name, string text = "")
	{
		return global::Build.Text(parent, name, text);
	}

	public static Image Img(Transform parent, string name)
	{
		return global::Build.Image(parent, name);
	}

	public static Button Btn(Transform parent, string name, Object target = null, string method = null, object argument = null)
	{
		return global::Build.Button(parent, name, target, method, argument);
	}

	/// <summary>A dialog prefab: a UI root holding the dialog script with its type.</summary>
	public static T Dialog<T>(UGUIManager.DialogType type) where T : BaseDialog
	{
		GameObject prefab = Engine.CreatePrefab(type.ToString());
		prefab.AddComponent<RectTransform>();
		T dialog = prefab.AddComponent<T>();
		dialog.dialogType = type;
		return dialog;
	}

	/// <summary>A menu button that opens a dialog (or goes back) through UIClick.</summary>
	public static GameObject Open(Transform parent, string name, UGUIManager.DialogType type, bool escape = false)
	{
		UIClick click = Img(parent, name).gameObject.AddComponent<UIClick>();
		click.type = type;
		click.isEscape = escape;
		return click.gameObject;
	}

	/// <summary>The back button: UIClick treats an object named "Image(Back)" as escape.</summary>
	public static void Back(Transform parent)
	{
		Open(parent, "Image(Back)", UGUIManager.DialogType.StartPanel);
	}

	/// <summary>A hover outline, hidden until the pointer enters.</summary>
	public static GameObject Outline(Transform parent)
	{
		GameObject go = Img(parent, "Outline").gameObject;
		go.SetActive(false);
		return go;
	}

	/// <summary>A star or lock picture; its placeholder is a glyph so the screen readout shows it.</summary>
	public static GameObject Glyph(Transform parent, string name, string glyph, bool active)
	{
		GameObject go = Txt(parent, name, glyph).gameObject;
		go.SetActive(active);
		return go;
	}
}
