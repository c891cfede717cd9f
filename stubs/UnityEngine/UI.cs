// Stand-in for the Unity engine (no Unity here): the UI components as plain holders (nothing is
// drawn), Button.onClick, and the EventSystems pointer interfaces that Engine.Click and friends call.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public partial class Canvas : Behaviour
	{
		public bool overrideSorting;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public RenderMode renderMode;
		public Camera worldCamera;
	}

	public partial class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true, blocksRaycasts = true;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>A call set up in the scene (the inspector's list): a method of a target object, with
	/// an optional argument. Instantiate points a target inside the copied hierarchy at its copy.</summary>
	[Serializable]
	public partial class PersistentCall
	{
		public Object target;
		public string method;
		public object argument;
	}

	[Serializable]
	public partial class UnityEvent
	{
		[NonSerialized] List<UnityAction> listeners = new List<UnityAction>();
		public List<PersistentCall> persistentCalls = new List<PersistentCall>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke()
		{
			foreach (PersistentCall p in persistentCalls.ToArray())
				if (p.target)
				{
					System.Reflection.MethodInfo m = p.target.GetType().GetMethod(p.method, p.argument == null ? Type.EmptyTypes : new[] { p.argument.GetType() });
					m.Invoke(p.target, p.argument == null ? null : new[] { p.argument });
				}
			foreach (UnityAction a in (listeners ?? (listeners = new List<UnityAction>())).ToArray()) a();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public partial class PointerEventData
	{
		public Vector2 position;
	}
}

namespace UnityEngine.SceneManagement
{
	public static partial class SceneManager
	{
		/// <summary>Loads the scene registered under that name (any case) at the end of the frame.</summary>
		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
	}
}

namespace UnityEngine.UI
{
	public partial class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Material material;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public partial class Image : Graphic
	{
		public Sprite sprite;
	}

	public partial class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	/// <summary>A click reaches onClick while the button is enabled and interactable.</summary>
	public partial class Button : Behaviour, IPointerClickHandler
	{
		public bool interactable = true;
		[Serializable] public partial class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && isActiveAndEnabled) onClick.Invoke();
		}
	}

	public partial class InputField : Behaviour
	{
		public string text = "";
	}

	public partial class Scrollbar : Behaviour
	{
		public float value, size = 1f;
	}
}
