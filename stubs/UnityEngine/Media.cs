// Stand-in for the Unity engine (no Unity here): it draws and sounds nothing. Renderers, materials,
// textures, sprites, cameras and projectors are plain holders of what the scripts set and read.
// What has a length runs for it on the frame loop: an AudioSource plays its clip for the clip's
// length, an Animation plays a named clip for that clip's length, a ParticleSystem plays on awake
// and is alive while it plays and for its duration after.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; name = source.name; }
	}

	public partial class Texture : Object { }
	public partial class Texture2D : Texture { }
	public partial class Sprite : Object { }
	public partial class Mesh : Object { }

	public partial class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		Material _material;
		/// <summary>The renderer's own material, made on first use as Unity does.</summary>
		public Material material
		{
			get { return _material ?? (_material = new Material { name = name + " (Instance)" }); }
			set { _material = value; }
		}
		public Bounds bounds { get { return new Bounds(transform.position, lossy()); } }
		Vector3 lossy() { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
		[NotCopied] bool seen;

		/// <summary>Once a frame: a renderer counts as seen while it is enabled on a live object (no
		/// camera culls it); a change sends OnBecameVisible or OnBecameInvisible to its object.</summary>
		internal static void UpdateVisibility()
		{
			foreach (GameObject go in Engine.AllObjects)
				foreach (Renderer r in go.GetComponents<Renderer>())
				{
					bool now = r.enabled && go.Live;
					if (now == r.seen) continue;
					r.seen = now;
					go.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
				}
		}
	}
	public partial class MeshRenderer : Renderer { }
	public partial class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public partial class MeshFilter : Component { public Mesh mesh, sharedMesh; }

	public partial class Camera : Behaviour
	{
		static Camera _main;
		public int cullingMask = -1;
		public float fieldOfView = 60f;
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				if (_main != null && _main.enabled && _main.gameObject.activeInHierarchy && _main.CompareTag("MainCamera")) return _main;
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return _main = c;
				}
				return null;
			}
		}
		/// <summary>A plain projection onto a screen of Screen.width x Screen.height pixels.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = Math.Max(local.z, 0.01f), f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2f + local.x / z * f, Screen.height / 2f + local.y / z * f, local.z);
		}
	}

	public partial class Projector : Behaviour
	{
		public float nearClipPlane = 0.1f, farClipPlane = 100f, orthographicSize = 10f;
		public Material material;
	}

	public partial class GUIText : Behaviour { public string text = ""; }

	public partial class AudioClip : Object
	{
		public float length = 1f;
		/// <summary>A blank clip of that length (the game's sound files are not here).</summary>
		public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, spatialBlend;
		public bool loop, mute;
		[NotCopied] float played;
		[NotCopied] bool playing, paused;

		static AudioSource() { Engine.Tick += (scaled, real) => { foreach (AudioSource s in playingNow.ToArray()) s.Advance(real); }; }
		static readonly List<AudioSource> playingNow = new List<AudioSource>();

		public bool isPlaying { get { return playing && !paused; } }
		public float time { get { return played; } set { played = value; } }

		public void Play()
		{
			played = 0;
			playing = clip != null;
			paused = false;
			if (playing && !playingNow.Contains(this)) playingNow.Add(this);
		}
		public void Stop() { playing = false; paused = false; playingNow.Remove(this); }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }

		void Advance(float dt)
		{
			if (destroyed || !playing) { playingNow.Remove(this); return; }
			if (paused || !gameObject.activeInHierarchy || !enabled) return;
			played += dt * Math.Abs(pitch);
			if (played < clip.length) return;
			if (loop) played %= Math.Max(clip.length, 1e-3f);
			else Stop();
		}
	}

	public enum QueueMode { CompleteOthers, PlayNow }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public partial class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public partial class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public bool enabled;
		public float time, speed = 1f, weight;
		public WrapMode wrapMode;
		public float length { get { return clip != null ? clip.length : 0; } }
	}

	/// <summary>Plays named clips on the frame loop; a clip not on the list plays for one second.</summary>
	public partial class Animation : Behaviour, System.Collections.IEnumerable
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		public WrapMode wrapMode;
		[NotCopied] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NotCopied] readonly Queue<string> queued = new Queue<string>();

		static Animation() { Engine.Tick += (scaled, real) => { foreach (Animation a in running.ToArray()) a.Advance(scaled); }; }
		static readonly List<Animation> running = new List<Animation>();

		public AnimationState this[string name] { get { return State(name); } }

		AnimationState State(string name)
		{
			AnimationState s;
			if (states.TryGetValue(name, out s)) return s;
			AnimationClip c = clips.FirstOrDefault(x => x != null && x.name == name) ?? (clip != null && clip.name == name ? clip : null);
			// For a name on neither list, this stub makes a one-second clip, and Play then returns
			// true. Unity finds no clip and Play returns false.
			s = new AnimationState { name = name, clip = c ?? new AnimationClip { name = name }, wrapMode = c != null ? c.wrapMode : wrapMode };
			states[name] = s;
			return s;
		}

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.enabled; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			foreach (AnimationState o in states.Values) o.enabled = false;
			queued.Clear();
			AnimationState s = State(name);
			s.enabled = true;
			s.time = 0;
			s.weight = 1;
			if (!running.Contains(this)) running.Add(this);
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// Both CrossFade overloads just call Play here and ignore fadeLength. Unity blends the
		/// clips over that time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue)
		{
			if (queue == QueueMode.PlayNow || !isPlaying) Play(name);
			else queued.Enqueue(name);
			return State(name);
		}
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } queued.Clear(); }
		public void Stop(string name) { AnimationState s; if (states.TryGetValue(name, out s)) s.enabled = false; }
		/// <summary>
		/// An empty body, whereas Unity's Sample applies the current animation states to the object
		/// at once.
		/// </summary>
		public void Sample() { }
		public System.Collections.IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }

		void Advance(float dt)
		{
			if (destroyed) { running.Remove(this); return; }
			if (!enabled || !gameObject.activeInHierarchy) return;
			foreach (AnimationState s in states.Values.Where(x => x.enabled).ToArray())
			{
				s.time += dt * s.speed;
				if (s.time < s.length) continue;
				WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				// PingPong wraps like Loop here, restarting from zero. Unity plays PingPong back
				// and forth.
				if (w == WrapMode.Loop || w == WrapMode.PingPong) s.time %= Math.Max(s.length, 1e-3f);
				else if (w == WrapMode.ClampForever) s.time = s.length;
				else
				{
					s.enabled = false;
					s.time = 0;
					if (queued.Count > 0) Play(queued.Dequeue());
				}
			}
		}
	}

	/// <summary>Emits nothing; it plays once awake (Engine.Wake) and is alive while playing and for
	/// its duration after a Stop.</summary>
	public partial class ParticleSystem : Component
	{
		public bool enableEmission = true, loop = true;
		public float emissionRate = 10f, startSize = 1f, startLifetime = 1f, duration = 1f;
		public int maxParticles = 1000;
		[NotCopied] bool playing;
		[NotCopied] float aliveUntil;

		public bool isPlaying { get { return playing; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			playing = true;
			aliveUntil = Time.time + duration + startLifetime;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			if (playing) aliveUntil = Time.time + startLifetime;
			playing = false;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
		}
		public void Pause() { playing = false; }
		public void Clear() { Clear(true); }
		/// <summary>
		/// withChildren is ignored and only this system's aliveUntil is cut. Unity's Clear(true)
		/// also clears the child systems.
		/// </summary>
		public void Clear(bool withChildren) { aliveUntil = Time.time; }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren)
		{
			if (playing && loop) return true;
			if (Time.time < aliveUntil) return true;
			return withChildren && Children().Any(p => p.IsAlive(false));
		}
		IEnumerable<ParticleSystem> Children() { return GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this); }
	}
}
