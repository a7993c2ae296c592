// Not Unity's: the controls of the program that hosts the engine stand-in (the player loop, the
// level builder, input, screen size, paths, platform, language and random seed). Unity's own player
// does this part on a device; here an example or a test drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static bool Building;
		internal static List<Object> Dying;
		static readonly List<(float time, Action action)> timed = new List<(float, Action)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static bool levelPending;
		static bool paused;

		/// <summary>
		/// Builds the level's objects as its scene file would; LoadLevel runs it again.
		/// </summary>
		public static Action Level;

		/// <summary>
		/// Empties the world and points persistentDataPath four folders below storageRoot (the folder
		/// that stands for the device's external storage), as on Android. Prefs saved there before are
		/// read again, as after a restart of the app.
		/// </summary>
		public static void Reset(string storageRoot)
		{
			foreach (GameObject go in Objects.ToList()) go.DestroyTree();
			Objects.Clear();
			Coroutines.Clear();
			timed.Clear();
			touching.Clear();
			Dying = null;
			levelPending = paused = false;
			Time.time = 0;
			Time.frameCount = 0;
			AudioListener.volume = 1;
			Application.platform = RuntimePlatform.Android;
			Application.persistentDataPath = Path.Combine(Path.GetFullPath(storageRoot), "Android", "data", Application.identifier, "files");
			Directory.CreateDirectory(Application.persistentDataPath);
			PlayerPrefs.Load();
		}

		public static void Seed(int seed) { Random.InitState(seed); }

		public static void ScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void Language(SystemLanguage language) { Application.systemLanguage = language; }

		public static void Platform(RuntimePlatform platform) { Application.platform = platform; }

		/// <summary>
		/// Where the pointer is, in screen pixels, and whether the finger is down.
		/// </summary>
		public static void Pointer(Vector3 position, bool down)
		{
			Input.mousePosition = position;
			Input.pressed = down;
		}

		/// <summary>
		/// Builds the level now: Awake and OnEnable run once all its fields are set.
		/// </summary>
		public static void LoadLevel()
		{
			levelPending = false;
			foreach (GameObject go in Objects.ToList())
			{
				if (!go.keep && go.transform.parent == null) go.DestroyTree();
			}
			int first = Objects.Count;
			Building = true;
			try
			{
				Level?.Invoke();
			}
			finally
			{
				Building = false;
			}
			foreach (GameObject go in Objects.Skip(first).Where(o => o.transform.parent == null).ToList()) go.Activate();
		}

		internal static void RequestLevel() { levelPending = true; }

		/// <summary>
		/// Runs the action once game time reaches time, even while the app is paused: the device's own
		/// events.
		/// </summary>
		public static void Later(float time, Action action) { timed.Add((time, action)); }

		public static void Frames(int count, float deltaTime = 1f / 60f)
		{
			for (int i = 0; i < count; i++) Frame(deltaTime);
		}

		public static void Seconds(float seconds, float deltaTime = 1f / 60f)
		{
			Frames((int)Math.Ceiling(seconds / deltaTime), deltaTime);
		}

		/// <summary>
		/// One frame of Unity's player loop: physics and triggers, Start before a script's first
		/// Update, Update, coroutines, animators, end of frame, then a requested level load.
		/// </summary>
		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			foreach (var due in timed.Where(t => t.time <= Time.time).ToList())
			{
				timed.Remove(due);
				due.action();
			}
			if (paused) return;
			Physics();
			List<MonoBehaviour> scripts = Active<MonoBehaviour>();
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.isActiveAndEnabled && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					mb.Message("Start");
				}
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.isActiveAndEnabled && mb.started && !mb.destroyed) mb.Message("Update");
			}
			StepCoroutines(false);
			foreach (Animator animator in Active<Animator>())
			{
				animator.Advance(deltaTime);
			}
			StepCoroutines(true);
			if (levelPending) LoadLevel();
		}

		/// <summary>
		/// The components of type T on active objects, taken before the callbacks change the scene.
		/// </summary>
		static List<T> Active<T>()
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in Coroutines.ToList())
			{
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy) Coroutines.Remove(co);
				else if (co.Due(endOfFrame)) co.Step();
			}
		}

		/// <summary>
		/// Rigidbodies move by their velocity; two active colliders whose boxes start to overlap in x
		/// and y send OnTriggerEnter to the scripts of both objects.
		/// </summary>
		static void Physics()
		{
			foreach (Rigidbody body in Active<Rigidbody>())
			{
				body.transform.position += body.velocity * Time.deltaTime;
			}
			List<Collider> colliders = Active<Collider>().Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
				}
			}
			// As in Unity, what the callbacks destroy is gone only after all of them have run.
			Dying = new List<Object>();
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
			{
				if (pair.Item1.gameObject.activeInHierarchy) pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2);
				if (pair.Item2.gameObject.activeInHierarchy) pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1);
			}
			List<Object> dying = Dying;
			Dying = null;
			dying.ForEach(Object.Destroy);
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>
		/// The app goes to the background (true) or comes back (false). While it is away, time passes
		/// but no script, coroutine or animation runs.
		/// </summary>
		public static void Pause(bool pause)
		{
			paused = pause;
			Broadcast("OnApplicationPause", pause);
		}

		/// <summary>
		/// The app closes: scripts hear OnApplicationQuit and the prefs are written, as Unity does.
		/// </summary>
		public static void Quit()
		{
			Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		static void Broadcast(string message, object value)
		{
			foreach (GameObject go in Objects.Where(o => o.activeInHierarchy).ToList()) go.SendMessage(message, value);
		}
	}
}
