using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers that make scene objects in code, as a scene file would hold them. Art the game's files
/// would bring (sprites, clips, materials, textures) gets blank placeholders.
/// </summary>
public static class Build
{
	public static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>A UI object: a RectTransform under the parent.</summary>
	public static GameObject Ui(string name, Transform parent)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static Text Text(Transform parent, string name, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Image(Transform parent, string name)
	{
		Image i = Ui(name, parent).AddComponent<Image>();
		i.sprite = Sprite(name);
		return i;
	}

	/// <summary>A button whose click calls target.method(argument), as wired in the scene.</summary>
	public static Button Button(Transform parent, string name, Object target = null, string method = null, object argument = null)
	{
		GameObject go = Ui(name, parent);
		go.AddComponent<Image>();
		Button b = go.AddComponent<Button>();
		if (target != null) Engine.Wire(b, target, method, argument);
		return b;
	}

	public static Sprite Sprite(string name)
	{
		return new Sprite { name = name };
	}

	public static Sprite[] Sprites(string name, int count)
	{
		Sprite[] all = new Sprite[count];
		for (int i = 0; i < count; i++) all[i] = Sprite(name + i);
		return all;
	}

	public static AudioClip Clip(string name, float length = 1f)
	{
		return AudioClip.Create(name, length);
	}

	public static Material Material(string name)
	{
		return new Material { name = name };
	}

	public static Texture Texture(string name)
	{
		return new Texture2D { name = name };
	}

	public static AnimationCurve Curve()
	{
		return AnimationCurve.Linear(0, 0, 1, 1);
	}

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}
}
