// Stand-in for the Unity player loop: the host API (settings, world reset, scenes, resources, frames) and the life cycle machinery.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Platform and system language are fixed values here, changed only by
		/// LoadSettingsFromEnvironment, whereas Unity reports the device and language the player
		/// actually runs with.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "DefaultCompany", "Game");
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int? randomSeed;
		public static bool billingPaid;
		public static bool quitRequested;

		/// <summary>
		/// Every Step advances the clocks by this fixed 1/60 s (time also scaled by timeScale),
		/// whereas Unity measures the real length of each frame.
		/// </summary>
		internal const double frameTime = 1.0 / 60.0;
		internal static double time, unscaledTime;
		internal static int frameCount;
		internal static float timeScale = 1f;
		internal static bool drawing;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> tickers = new List<Component>();
		static List<Component> startQueue = new List<Component>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		static bool tickersDirty;

		internal static List<SceneData> scenes = new List<SceneData>();
		internal static SceneData activeScene, building, dontDestroyScene;
		static readonly List<SceneOp> sceneOps = new List<SceneOp>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly HashSet<GameObject> templates = new HashSet<GameObject>();

		static readonly List<Action> frameHooks = new List<Action>();
		static readonly List<Action> resetHooks = new List<Action>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();

		static Engine() { NewWorld(); }

		static void NewWorld()
		{
			scenes.Clear();
			SceneData first = new SceneData("Untitled");
			scenes.Add(first);
			activeScene = first;
			dontDestroyScene = new SceneData("DontDestroyOnLoad");
			building = null;
		}

		// ---- host API ----

		public static void LoadSettingsFromEnvironment()
		{
			string v = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
			RuntimePlatform p;
			if (!string.IsNullOrEmpty(v) && Enum.TryParse(v, true, out p)) platform = p;
			v = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
			if (!string.IsNullOrEmpty(v)) persistentDataPath = v;
			v = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
			SystemLanguage l;
			if (!string.IsNullOrEmpty(v) && Enum.TryParse(v, true, out l)) systemLanguage = l;
			v = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
			int seed;
			if (!string.IsNullOrEmpty(v) && int.TryParse(v, out seed)) randomSeed = seed;
			Random.Reseed(randomSeed);
			PlayerPrefs.Reload();
		}

		public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

		public static void RegisterResource(string path, Object obj)
		{
			resources[path] = obj;
			GameObject g = obj as GameObject;
			if ((object)g == null && obj is Component) g = ((Component)obj).gameObject;
			if ((object)g == null) return;
			if (g.tr.m_Parent != null) g.tr.SetParent(null, true);
			g.SetActive(false);
			MoveToScene(g, null);
			templates.Add(g);
		}

		public static void AddFrameHook(Action hook) { frameHooks.Add(hook); }
		// For stand-ins with static state of their own; kept across Reset like frame hooks.
		internal static void AddResetHook(Action hook) { resetHooks.Add(hook); }

		public static void PressKey(KeyCode key) { keysPressed.Add(key); }

		public static List<GameObject> AllObjects()
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject g in objects) if (g.sceneData != null && g.sceneData.loaded) r.Add(g);
			return r;
		}

		public static List<string> LoadedScenes()
		{
			return scenes.ConvertAll(s => s.name);
		}

		public static void Step()
		{
			// What the host did between frames (input) belongs to the frame before.
			RunDestroys();
			frameCount++;
			unscaledTime += frameTime;
			time += frameTime * timeScale;
			keysDown = keysPressed;
			keysPressed = new HashSet<KeyCode>();
			RunSceneOps();
			RunStarts();
			Tick(false);
			Tick(true);
			// Coroutines resume here only after LateUpdate has run, whereas Unity resumes yield
			// null and WaitForSeconds coroutines after Update and before LateUpdate.
			Coroutines.Run();
			foreach (Action hook in frameHooks.ToArray()) {
				try {
					hook();
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
			RunDestroys();
			drawing = true;
			Coroutines.Run(true);
			drawing = false;
			if (tickersDirty) {
				tickers.RemoveAll(c => c.destroyed);
				tickersDirty = false;
			}
			keysDown.Clear();
		}

		public static void RunSeconds(float seconds)
		{
			int n = (int)Math.Round(seconds * 60.0);
			for (int i = 0; i < n; i++) Step();
		}

		public static void Quit()
		{
			foreach (GameObject g in AllObjects()) {
				foreach (Component c in g.comps.ToArray()) {
					if (!c.destroyed && c.hooks.onAppQuit != null) Call(c, c.hooks.onAppQuit, null);
				}
			}
			foreach (GameObject g in AllObjects()) if (g.tr.m_Parent == null) DestroyTree(g, true);
			Coroutines.all.Clear();
			pendingDestroy.Clear();
			sceneOps.Clear();
			PlayerPrefs.Save();
		}

		public static void Reset()
		{
			foreach (GameObject g in objects) {
				g.destroyed = true;
				foreach (Component c in g.comps) c.destroyed = true;
			}
			objects.Clear();
			tickers.Clear();
			startQueue.Clear();
			pendingDestroy.Clear();
			Coroutines.all.Clear();
			sceneOps.Clear();
			sceneBuilders.Clear();
			resources.Clear();
			templates.Clear();
			NewWorld();
			time = unscaledTime = 0;
			frameCount = 0;
			timeScale = 1f;
			keysDown.Clear();
			keysPressed.Clear();
			quitRequested = false;
			PlayerPrefs.Reload();
			Random.Reseed(randomSeed);
			foreach (Action hook in resetHooks.ToArray()) hook();
		}

		// ---- life cycle ----

		internal sealed class Hooks
		{
			public MethodInfo awake, onEnable, start, update, lateUpdate, onDisable, onDestroy, onAppQuit;
		}
		static readonly Dictionary<Type, Hooks> hookCache = new Dictionary<Type, Hooks>();
		static readonly Dictionary<string, MethodInfo[]> messageCache = new Dictionary<string, MethodInfo[]>();

		static Hooks HooksOf(Type t)
		{
			Hooks h;
			if (hookCache.TryGetValue(t, out h)) return h;
			h = new Hooks();
			if (t != typeof(Transform)) {
				h.onEnable = FindMethod(t, "OnEnable", 0);
				h.onDisable = FindMethod(t, "OnDisable", 0);
				h.onDestroy = FindMethod(t, "OnDestroy", 0);
			}
			// No FixedUpdate method is looked up, so FixedUpdate never runs in this stub, whereas
			// Unity calls it on its fixed time step.
			if (typeof(Behaviour).IsAssignableFrom(t)) {
				h.awake = FindMethod(t, "Awake", 0);
				h.start = FindMethod(t, "Start", 0);
				h.update = FindMethod(t, "Update", 0);
				h.lateUpdate = FindMethod(t, "LateUpdate", 0);
				h.onAppQuit = FindMethod(t, "OnApplicationQuit", 0);
			}
			hookCache[t] = h;
			return h;
		}

		// An instance method declared by the type or a base below the engine's own base classes, any access.
		internal static MethodInfo FindMethod(Type t, string name, int argc)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == argc && !m.ContainsGenericParameters) return m;
				}
			}
			return null;
		}

		internal static object Call(Component c, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
			} catch (Exception e) {
				Debug.LogException(e);
			}
			return null;
		}

		internal static void RegisterObject(GameObject g)
		{
			objects.Add(g);
			g.sceneData = building ?? activeScene;
		}

		internal static void Attach(GameObject g, Component c)
		{
			c.go = g;
			c.hooks = HooksOf(c.GetType());
			g.comps.Add(c);
			if (c.hooks.update != null || c.hooks.lateUpdate != null) tickers.Add(c);
		}

		internal static void Awaken(Component c)
		{
			if (c.awoken || c is Transform) return;
			c.awoken = true;
			if (c.hooks.awake != null) Call(c, c.hooks.awake, null);
		}

		internal static void Enable(Component c)
		{
			if (c.enabledCalled || c.destroyed || !c.awoken) return;
			c.enabledCalled = true;
			if (c.hooks.onEnable != null) Call(c, c.hooks.onEnable, null);
			if (c is Behaviour && !c.started && !c.startQueued) {
				c.startQueued = true;
				startQueue.Add(c);
			}
		}

		internal static void Disable(Component c)
		{
			if (!c.enabledCalled) return;
			c.enabledCalled = false;
			if (c.hooks.onDisable != null) Call(c, c.hooks.onDisable, null);
		}

		// Called when g has just become active in the hierarchy: Awake and OnEnable, parents first.
		internal static void ActivateTree(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) {
				if (!g.activeInHierarchy || g.destroyed) return;
				if (c.destroyed || c is Transform) continue;
				Awaken(c);
				if (!c.destroyed && c.IsEnabledSelf && g.activeInHierarchy) Enable(c);
			}
			foreach (Transform t in g.tr.children.ToArray()) {
				if (!t.go.destroyed && t.go.m_Active && t.go.activeInHierarchy) ActivateTree(t.go);
			}
		}

		// Called when g has just stopped being active in the hierarchy.
		internal static void DeactivateTree(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) if (!c.destroyed) Disable(c);
			Coroutines.StopOwnedBy(g);
			foreach (Transform t in g.tr.children.ToArray()) if (t.go.m_Active) DeactivateTree(t.go);
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0) {
				List<Component> batch = startQueue;
				startQueue = new List<Component>();
				batch.Sort((a, b) => a.id.CompareTo(b.id));
				foreach (Component c in batch) {
					c.startQueued = false;
					if (c.destroyed || c.started || !c.IsEnabledSelf || !c.go.activeInHierarchy) continue;
					c.started = true;
					if (c.hooks.start == null) continue;
					IEnumerator e = Call(c, c.hooks.start, null) as IEnumerator;
					if (e != null && c is MonoBehaviour && !c.destroyed && c.go.activeInHierarchy) {
						Coroutines.Start((MonoBehaviour)c, e, null);
					}
				}
			}
		}

		static void Tick(bool late)
		{
			foreach (Component c in tickers.ToArray()) {
				if (c.destroyed || !c.started || !c.IsEnabledSelf || !c.go.activeInHierarchy) continue;
				MethodInfo m = late ? c.hooks.lateUpdate : c.hooks.update;
				if (m == null) continue;
				Action a = late ? c.lateFn : c.updateFn;
				if (a == null) {
					a = (Action)Delegate.CreateDelegate(typeof(Action), c, m);
					if (late) c.lateFn = a;
					else c.updateFn = a;
				}
				try {
					a();
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
		}

		// SendMessage (MonoBehaviours only) and trigger messages (every Behaviour, disabled ones too).
		internal static bool Message(GameObject g, string name, object arg, bool monoOnly)
		{
			bool found = false;
			foreach (Component c in g.comps.ToArray()) {
				if (c.destroyed || !(monoOnly ? c is MonoBehaviour : c is Behaviour)) continue;
				Type t = c.GetType();
				MethodInfo[] ms;
				string key = t.AssemblyQualifiedName + "|" + name;
				if (!messageCache.TryGetValue(key, out ms)) {
					ms = new MethodInfo[] { FindMethod(t, name, 0), FindMethod(t, name, 1) };
					messageCache[key] = ms;
				}
				MethodInfo m1 = ms[1];
				if (m1 != null && (arg != null || ms[0] == null) && (arg == null || m1.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) {
					found = true;
					Call(c, m1, new object[] { arg });
				} else if (ms[0] != null) {
					found = true;
					Call(c, ms[0], null);
				}
			}
			return found;
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object o, float t)
		{
			pendingDestroy.Add(new KeyValuePair<Object, double>(o, time + t));
		}

		static void RunDestroys()
		{
			for (int guard = 0; guard < 100 && pendingDestroy.Count > 0; guard++) {
				List<Object> due = new List<Object>();
				pendingDestroy.RemoveAll(p => {
					if (p.Value > time + 1e-6) return false;
					due.Add(p.Key);
					return true;
				});
				if (due.Count == 0) break;
				foreach (Object o in due) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject) {
				DestroyTree((GameObject)o, true);
			} else if (o is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
			} else if (o is Component) {
				Component c = (Component)o;
				Disable(c);
				if (c.awoken && c.hooks.onDestroy != null) Call(c, c.hooks.onDestroy, null);
				c.destroyed = true;
				c.go.comps.Remove(c);
				if (c is MonoBehaviour) Coroutines.Stop((MonoBehaviour)c, x => true);
				tickersDirty = true;
			} else {
				o.destroyed = true;
			}
		}

		// Children first; each object gets OnDisable then OnDestroy on its components.
		static void DestroyTree(GameObject g, bool callbacks)
		{
			foreach (Transform t in g.tr.children.ToArray()) DestroyTree(t.go, callbacks);
			if (g.destroyed) return;
			if (callbacks) {
				foreach (Component c in g.comps.ToArray()) if (!c.destroyed) Disable(c);
				foreach (Component c in g.comps.ToArray()) {
					if (!c.destroyed && c.awoken && c.hooks.onDestroy != null) Call(c, c.hooks.onDestroy, null);
				}
			}
			if (g.destroyed) return;
			g.destroyed = true;
			foreach (Component c in g.comps) c.destroyed = true;
			Coroutines.StopOwnedBy(g);
			if (g.tr.m_Parent != null) g.tr.m_Parent.children.Remove(g.tr);
			objects.Remove(g);
			templates.Remove(g);
			tickersDirty = true;
		}

		// ---- scenes and world queries ----

		internal static void MoveToScene(GameObject g, SceneData s)
		{
			g.sceneData = s;
			foreach (Transform t in g.tr.children) MoveToScene(t.go, s);
		}

		internal static List<GameObject> Roots(SceneData s)
		{
			List<GameObject> r = new List<GameObject>();
			if (s == null) return r;
			foreach (GameObject g in objects) if (g.sceneData == s && g.tr.m_Parent == null) r.Add(g);
			return r;
		}

		internal static bool IsTemplate(GameObject g) { return templates.Contains(g); }

		internal static Object[] FindObjects(Type type, bool firstOnly)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject g in AllObjects()) {
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) r.Add(g);
				else foreach (Component c in g.comps) if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
				if (firstOnly && r.Count > 0) break;
			}
			return r.ToArray();
		}

		internal sealed class SceneOp
		{
			public string name;
			public LoadSceneMode mode;
			public SceneData unload;
			public AsyncOperation op;
		}

		internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode, bool async)
		{
			if (!sceneBuilders.ContainsKey(name)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			SceneOp s = new SceneOp { name = name, mode = mode, op = async ? new AsyncOperation() : null };
			sceneOps.Add(s);
			return s.op;
		}

		internal static AsyncOperation QueueUnload(SceneData sd)
		{
			if (sd == null || !sd.loaded || scenes.Count < 2) {
				Debug.LogError("Scene to unload is invalid or is the last loaded scene");
				return null;
			}
			SceneOp s = new SceneOp { name = sd.name, unload = sd, op = new AsyncOperation() };
			sceneOps.Add(s);
			return s.op;
		}

		// Pending loads and unloads, in order; an async load held by allowSceneActivation holds those after it.
		static void RunSceneOps()
		{
			while (sceneOps.Count > 0) {
				SceneOp s = sceneOps[0];
				if (s.op != null && s.unload == null) {
					s.op.progress = 0.9f;
					if (!s.op.allowSceneActivation) break;
				}
				sceneOps.RemoveAt(0);
				if (s.unload != null) UnloadNow(s.unload);
				else LoadNow(s.name, s.mode);
				if (s.op != null) s.op.Complete();
			}
		}

		static void LoadNow(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single) {
				foreach (SceneData old in scenes.ToArray()) UnloadNow(old);
			}
			SceneData sd = new SceneData(name);
			scenes.Add(sd);
			if (mode == LoadSceneMode.Single || activeScene == null) activeScene = sd;
			SceneData prev = building;
			building = sd;
			try {
				sceneBuilders[name]();
			} catch (Exception e) {
				Debug.LogException(e);
			} finally {
				building = prev;
			}
		}

		static void UnloadNow(SceneData sd)
		{
			if (!sd.loaded) return;
			foreach (GameObject g in Roots(sd)) DestroyTree(g, true);
			sd.loaded = false;
			scenes.Remove(sd);
			if (activeScene == sd) activeScene = scenes.Count > 0 ? scenes[0] : null;
		}
	}
}
