// Stand-in for the engine's player loop (UnityEngine): the control surface the Player and the tests drive.
//   Engine.DataPath        folder of persistentDataPath and PlayerPrefs (env GAME_DATA_PATH, else ./data)
//   Engine.ResourcesPath   Resources folder (default AppContext.BaseDirectory/Resources)
//   Engine.SceneBuilder    Action<string>: builds a scene's objects; Awake runs after it returns
//   Engine.LoadScene(name) immediate: destroys all but DontDestroyOnLoad objects, builds, raises SceneLoaded
//   Engine.CurrentScene, event SceneLoaded; Application.LoadLevel only records the request (applied at frame end)
//   Engine.Frame(), FrameTime (1/30 s), Reset() (everything, persistent objects too)
//   Frame order: Awake (on creation), Start, Update, coroutines, OnGUI (recorded in Drawn), OnTriggerEnter, LoadLevel
//   Engine.Drawn: List<DrawnItem> of the last frame (kind label/button/texture/textfield, rect, text, texture, style)
//   Engine.Click(target): next frame the first GUI.Button with that text or background texture name returns true,
//     else an active UI.Button whose object has that name is pressed (active UI images and buttons are in Drawn)
//   Engine.TypeText(index, text): next frame the index-th GUI.TextField returns text
//   Engine.PressKey(k), HoldKey(k, held), SetAxis(name, v), SetButton(name, down), JoystickNames,
//   Engine.Touch(x, y, held) (one finger per screen half; not held = one frame), SetMouse(x, y, down)
//   Engine.OpenedUrls, QuitRequested, Log (Debug.Log/print/exceptions), SoundsPlayed, ScreenWidth/ScreenHeight
//   AndroidActivityStandIn.Instance: ad/billing activity; only its Approve(sku) lets a purchase succeed
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static string dataPath, resourcesPath;
		public static string DataPath
		{
			get { string p = dataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH"); p = Path.GetFullPath(string.IsNullOrEmpty(p) ? "data" : p); Directory.CreateDirectory(p); return p; }
			set { dataPath = value; PlayerPrefs.Load(); }
		}
		public static string ResourcesPath { get => resourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources"); set => resourcesPath = value; }
		public static Action<string> SceneBuilder;
		public static string CurrentScene;
		public static event Action<string> SceneLoaded;
		public static float FrameTime = 1f / 30;
		public static int ScreenWidth = 960, ScreenHeight = 640;
		public static List<DrawnItem> Drawn = new List<DrawnItem>();
		public static List<string> OpenedUrls = new List<string>(), Log = new List<string>(), SoundsPlayed = new List<string>();
		public static bool QuitRequested;
		public static string[] JoystickNames = new string[0];

		internal static List<GameObject> objects = new List<GameObject>();
		internal static string pendingLevel;
		static bool building;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void LoadScene(string name)
		{
			pendingLevel = null;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent is null && !g.persistent) g.Kill();
			Time.levelStart = Time.time;
			CurrentScene = name;
			building = true;
			try { SceneBuilder?.Invoke(name); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray()) AwakeTree(g);
			SceneLoaded?.Invoke(name);
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) g.Kill();
			objects.Clear();
			touching.Clear();
			pendingLevel = CurrentScene = null;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Drawn = new List<DrawnItem>();
			OpenedUrls.Clear(); Log.Clear(); SoundsPlayed.Clear();
			QuitRequested = false;
			PlayerPrefs.Load();
			Resources.cache.Clear();
			RenderTexture.active = null;
			AudioListener.volume = 1; AudioListener.pause = false;
			Random.rng = new System.Random(1);
			AndroidActivityStandIn.Instance = new AndroidActivityStandIn();
		}


		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			GUI.BeginFrame();
			MonoBehaviour[] bs = Scripts();
			foreach (MonoBehaviour b in bs) AwakeOne(b);
			foreach (MonoBehaviour b in bs)
				if (Runs(b) && !b.started) { b.started = true; Send(b, "Start", null); }
			foreach (MonoBehaviour b in bs)
				if (Runs(b) && b.started) Send(b, "Update", null);
			foreach (MonoBehaviour b in Scripts())
				foreach (Coroutine c in b.routines.ToArray())
				{
					if (!b.gameObject.activeInHierarchy) { b.routines.Remove(c); continue; }
					if (c.frame < Time.frameCount && (c.wait is null || c.wait.done)) Step(b, c);
				}
			foreach (MonoBehaviour b in Scripts())
				if (Runs(b) && b.started) Send(b, "OnGUI", null);
			GUI.RecordPanels(objects.Where(g => g.activeInHierarchy).ToArray());
			Drawn = GUI.EndFrame();
			CheckTriggers();
			if (pendingLevel is not null) LoadScene(pendingLevel);
			Input.EndFrame();
		}

		static MonoBehaviour[] Scripts() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToArray();
		static bool Runs(MonoBehaviour b) => Object.Alive(b) && b.enabled && b.gameObject.activeInHierarchy;

		internal static void AwakeOne(MonoBehaviour m)
		{
			if (building || m.awoken || !Object.Alive(m) || !m.gameObject.activeInHierarchy) return;
			m.awoken = true;
			Send(m, "Awake", null);
		}

		internal static void AwakeTree(GameObject g)
		{
			foreach (Transform t in g.transform.All().ToArray())
				foreach (MonoBehaviour m in t.gameObject.comps.OfType<MonoBehaviour>().ToArray()) AwakeOne(m);
		}

		internal static void Step(MonoBehaviour b, Coroutine c)
		{
			c.frame = Time.frameCount;
			c.wait = null;
			try
			{
				while (c.stack.Count > 0)
				{
					IEnumerator top = c.stack.Peek();
					if (!top.MoveNext()) { c.stack.Pop(); continue; }
					object y = top.Current;
					if (y is IEnumerator e) { c.stack.Push(e); continue; }
					if (y is Coroutine w && !w.done) c.wait = w;
					return;
				}
			}
			catch (Exception ex) { Fail(ex); c.stack.Clear(); }
			c.done = true;
			b.routines.Remove(c);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static void Send(MonoBehaviour b, string name, object value)
		{
			Type type = b.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo mi))
			{
				for (Type t = type; mi is null && t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[(type, name)] = mi;
			}
			if (mi is null) return;
			try
			{
				object r = mi.Invoke(b, mi.GetParameters().Length == 1 ? new[] { value } : null);
				if (r is IEnumerator e) b.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Fail(ex.InnerException); }
		}

		static void Fail(Exception ex)
		{
			Log.Add("Exception: " + ex);
			Console.Error.WriteLine("Exception: " + ex);
		}

		static void CheckTriggers()
		{
			Collider[] cs = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider t in cs.Where(c => c.isTrigger))
				foreach (Collider o in cs)
				{
					if (o == t || o.gameObject == t.gameObject || now.Contains((o, t)) || !t.Overlaps(o)) continue;
					now.Add((t, o));
					if (touching.Contains((t, o))) continue;
					foreach (MonoBehaviour m in t.gameObject.comps.OfType<MonoBehaviour>().ToArray()) if (Runs(m)) Send(m, "OnTriggerEnter", o);
					foreach (MonoBehaviour m in o.gameObject.comps.OfType<MonoBehaviour>().ToArray()) if (Runs(m)) Send(m, "OnTriggerEnter", t);
				}
			touching = now;
		}

		public static void Click(string target) => GUI.pendingClick = target;
		public static void TypeText(int index, string text) => GUI.pendingTyped[index] = text;
		public static void PressKey(KeyCode k) => Input.pressed.Add(k);
		public static void HoldKey(KeyCode k, bool held) { if (held) { Input.held.Add(k); Input.pressed.Add(k); } else Input.held.Remove(k); }
		public static void SetAxis(string name, float v) => Input.axes[name] = v;
		public static void SetButton(string name, bool down) { if (down) Input.buttons.Add(name); else Input.buttons.Remove(name); }
		public static void Touch(float x, float y, bool held) => Input.SetTouch(x, y, held);
		public static void SetMouse(float x, float y, bool down) => Input.SetMouse(x, y, down);
	}
}
