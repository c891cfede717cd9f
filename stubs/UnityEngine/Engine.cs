// Stand-in for the Unity engine (no Unity here): the part of the engine that the host program
// drives. It keeps the objects, registers and loads scenes (built in code by the host), runs the
// frame loop in Unity's order (Start, physics triggers, the host's pointer events, Update, Invoke,
// coroutines, LateUpdate, destroy, scene load) and sets the input. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal class Invocation { public string method; public float due, repeat; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, KeyValuePair<string, Action>> scenes = new Dictionary<string, KeyValuePair<string, Action>>(StringComparer.OrdinalIgnoreCase);
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static string pendingScene;
		internal static bool building;
		internal static string loadedScene = "";

		/// <summary>Called with each tick's scaled and unscaled time, after the coroutines (audio, animation, particles).</summary>
		internal static event Action<float, float> Tick;
		/// <summary>Every exception a script threw during the frame loop.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Every live GameObject in the scene (prefab assets left out), oldest first.</summary>
		public static IEnumerable<GameObject> AllObjects
		{
			get { return objects.Where(o => !o.destroyed && !o.IsAsset).ToArray(); }
		}
		public static IEnumerable<GameObject> Roots { get { return AllObjects.Where(o => o.transform.parent == null); } }
		public static string SceneName { get { return loadedScene; } }

		internal static void Register(GameObject go) { objects.Add(go); }

		public static void RegisterScene(string name, Action build) { scenes[name] = new KeyValuePair<string, Action>(name, build); }

		/// <summary>A prefab: an object outside the scene that gets no messages, survives loads and is copied by Instantiate.</summary>
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		internal static void RequestLoad(string name) { pendingScene = name; }

		/// <summary>Loads a registered scene now: destroys what is not kept, builds the new scene, then
		/// sends Awake and OnEnable to its active objects.</summary>
		public static void LoadScene(string name)
		{
			KeyValuePair<string, Action> scene;
			pendingScene = null;
			if (!scenes.TryGetValue(name, out scene))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in Roots.ToArray())
				if (!go.keepOnLoad) DestroyNow(go);
			toDestroy.Clear();
			loadedScene = scene.Key;
			List<GameObject> before = objects.ToList();
			building = true;
			try { scene.Value(); }
			finally { building = false; }
			foreach (GameObject go in objects.Except(before).ToArray())
				if (go.Live) WakeObject(go);
			Debug.Log("Loaded scene " + loadedScene);
		}

		/// <summary>One frame of dt seconds of real time; the event system delivers the pointer
		/// events given, if any, before the Update messages.</summary>
		public static void Step(float dt, Action pointerEvents = null)
		{
			Time.Advance(dt);
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabled && b.awoken && b.go.Live) { b.started = true; b.Message("Start"); }
			Renderer.UpdateVisibility();
			Physics.Simulate();
			if (pointerEvents != null) pointerEvents();
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && b.go.Live) b.Message("Update");
			RunInvokes();
			foreach (MonoBehaviour b in Behaviours())
				foreach (Coroutine c in b.coroutines.ToArray())
					if (c.Ready && b.go.Live) c.Advance();
			if (Tick != null) Tick(Time.deltaTime, dt);
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && b.go.Live) b.Message("LateUpdate");
			EndOfFrame();
			Input.EndFrame();
		}

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		/// <summary>Destroys everything, forgets the scenes, and starts time, input and PlayerPrefs afresh.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			toDestroy.Clear();
			scenes.Clear();
			pendingScene = null;
			loadedScene = "";
			Exceptions.Clear();
			Application.isQuitting = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
		}

		static MonoBehaviour[] Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.Live)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			return list.ToArray();
		}

		static void RunInvokes()
		{
			foreach (MonoBehaviour b in Behaviours())
				foreach (Invocation i in b.invokes.ToArray())
				{
					if (Time.time < i.due || !b.go.Live) continue;
					if (i.repeat > 0) i.due += i.repeat; else b.invokes.Remove(i);
					if (!b.Message(i.method)) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + i.method + " couldn't be called.");
				}
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in toDestroy.ToArray())
				if (d.Value <= Time.time)
				{
					toDestroy.Remove(d);
					if (d.Key) DestroyNow(d.Key);
				}
			objects.RemoveAll(o => o.destroyed);
			if (pendingScene != null) LoadScene(pendingScene);
			PlayerPrefs.Flush();
		}

		internal static void QueueDestroy(Object obj, float delay) { toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				if (go.destroyed) return;
				bool live = go.Live;
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.go);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, live);
				go.destroyed = true;
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
			else if (obj is Component)
			{
				Component c = (Component)obj;
				DestroyComponent(c, c.go.Live);
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool live)
		{
			if (c.destroyed) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				if (live && b.onEnableSent) SendDisable(b);
				if (b.awoken) b.Message("OnDestroy");
				b.coroutines.Clear();
				b.invokes.Clear();
			}
			c.Removed();
			c.destroyed = true;
		}

		/// <summary>Awake (once) and OnEnable for a component that just became live; a particle
		/// system starts playing (play on awake, Unity's default).</summary>
		internal static void Wake(Component c)
		{
			if (c is ParticleSystem && c.go.Live) ((ParticleSystem)c).Play(false);
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !b.go.Live) return;
			if (!b.awoken) { b.awoken = true; b.Message("Awake"); }
			if (b.enabled && !b.onEnableSent && b.go.Live) SendEnable(b);
		}

		static void WakeObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Wake(c);
		}

		internal static void SendEnable(MonoBehaviour b)
		{
			if (b.onEnableSent) return;
			b.onEnableSent = true;
			b.Message("OnEnable");
		}

		internal static void SendDisable(MonoBehaviour b)
		{
			if (!b.onEnableSent) return;
			b.onEnableSent = false;
			b.Message("OnDisable");
		}

		/// <summary>An object's hierarchy became live (or stopped being live).</summary>
		internal static void ActivationChanged(GameObject go, bool nowLive)
		{
			if (building || go.IsAsset) return;
			foreach (GameObject o in Hierarchy(go))
			{
				if (nowLive != o.Live) continue;
				foreach (Component c in o.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (nowLive) Wake(c);
					else if (b != null)
					{
						SendDisable(b);
						b.coroutines.Clear();
					}
				}
			}
		}

		/// <summary>A copy made by Instantiate: wake it unless a scene is being built.</summary>
		internal static void Created(GameObject go)
		{
			if (building || !go.Live) return;
			foreach (GameObject o in Hierarchy(go)) if (o.Live) WakeObject(o);
		}

		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToArray())
				foreach (GameObject o in Hierarchy(c.go)) yield return o;
		}

		internal static void LogException(Exception e)
		{
			while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- input and pointer events, set by the host ----

		public static void SetMouseButton(int button, bool down) { Input.buttons[button] = down; }
		public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }
		public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }

		/// <summary>Wires a button to a method of a scene or prefab object, as the scene's inspector does.</summary>
		public static void Wire(UI.Button button, Object target, string method, object argument = null)
		{
			button.onClick.persistentCalls.Add(new Events.PersistentCall { target = target, method = method, argument = argument });
		}

		/// <summary>A tap as the event system delivers it on a touch screen: enter, down, up, click,
		/// exit, each to the nearest object up the hierarchy that handles it.</summary>
		public static void Click(GameObject go)
		{
			PointerEnter(go);
			PointerDown(go);
			PointerUp(go);
			Execute<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData()));
			PointerExit(go);
		}
		public static void PointerDown(GameObject go) { Execute<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData())); }
		public static void PointerUp(GameObject go) { Execute<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData())); }
		public static void PointerEnter(GameObject go) { Execute<IPointerEnterHandler>(go, h => h.OnPointerEnter(new PointerEventData())); }
		public static void PointerExit(GameObject go) { Execute<IPointerExitHandler>(go, h => h.OnPointerExit(new PointerEventData())); }

		static void Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				Component[] handlers = t.go.components.Where(c => c is T && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)).ToArray();
				if (handlers.Length == 0) continue;
				foreach (Component h in handlers)
				{
					try { call(h as T); }
					catch (Exception e) { LogException(e); }
				}
				return;
			}
		}
	}
}
