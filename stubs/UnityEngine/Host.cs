// Stand-in for the Unity engine: the player loop (UnityEngine.Host, the one addition beyond Unity's API, driven by
// the host program and the tests), with Time, Application (scenes), Resources, Debug and the attributes src/ uses.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float time, rate;
			internal Invocation(MonoBehaviour owner, string method, float delay, float rate)
			{
				this.owner = owner; this.method = method; time = Time.time + delay; this.rate = rate;
			}
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<KeyValuePair<string, AsyncOperation>> pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool buildingAsset;
		static int deferAwake;
		static List<GameObject> built;

		// exceptions raised by the game's code inside messages: logged, as Unity does, and kept here
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool quitRequested;

		// a scene of the game: its builder makes the objects the scene holds; loaded by Application.LoadLevel(Additive)
		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		// an asset for Resources.Load (a prefab made with Asset, or any other Object)
		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

		// a prefab: its objects get no messages and are not found in the scene; Instantiate makes live copies
		public static GameObject Asset(string name, Action<GameObject> build = null)
		{
			buildingAsset = true;
			try
			{
				GameObject go = new GameObject(name);
				if (build != null) build(go);
				return go;
			}
			finally { buildingAsset = false; }
		}

		// builds objects the way a scene loads: Awake and OnEnable once all of them exist
		public static void Build(Action build)
		{
			List<GameObject> outer = built;
			built = new List<GameObject>();
			deferAwake++;
			try { build(); }
			finally
			{
				deferAwake--;
				List<GameObject> made = built;
				built = outer;
				foreach (GameObject go in made)
					if (!go.destroyed && go.transform.parent == null && go.activeInHierarchy) go.activate();
			}
		}
		internal static bool awakeDeferred { get { return deferAwake > 0; } }

		// destroys every object at once, kept-on-load ones too, with their invokes and coroutines (tests start clean)
		public static void Clear()
		{
			pendingLoads.Clear();
			destroyQueue.Clear();
			foreach (GameObject go in liveObjects())
				if (!go.destroyed && go.transform.parent == null) destroyNow(go);
			invokes.Clear();
			coroutines.Clear();
		}

		public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }

		public static void Frame()
		{
			loadPending();
			startPending();
			// FixedUpdate and the physics step run exactly once per frame here while time is not
			// paused; Unity runs them zero or more times a frame to keep pace with fixedDeltaTime.
			if (Time.timeScale > 0f)
			{
				each("FixedUpdate");
				Physics.Step();
			}
			startPending();
			each("Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.time > Time.time || !invokes.Contains(i)) continue;
				if (i.rate < 0f) invokes.Remove(i); else i.time += Math.Max(i.rate, 1e-4f);
				if (!i.owner.destroyed) message(i.owner, i.method);
			}
			foreach (Coroutine c in coroutines.ToArray()) c.step();
			coroutines.RemoveAll(c => c.done);
			each("LateUpdate");
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroyQueue.Remove(d);
				if (!d.Key.destroyed) destroyNow(d.Key);
			}
			Input.NextFrame();
			Time.advance();
		}

		static List<MonoBehaviour> liveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.live) list.Add(mb);
				}
			}
			return list;
		}

		static void startPending()
		{
			foreach (MonoBehaviour mb in liveBehaviours())
			{
				if (mb.started || !mb.live || mb.destroyed) continue;
				mb.started = true;
				message(mb, "Start");
			}
		}

		static void each(string name)
		{
			foreach (MonoBehaviour mb in liveBehaviours())
				if (mb.live && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy) message(mb, name);
		}

		internal static void register(GameObject go)
		{
			if (go.isAsset) return;
			objects.Add(go);
			if (built != null) built.Add(go);
		}

		internal static List<GameObject> liveObjects() { return objects.FindAll(g => !g.destroyed); }

		// the method Unity would call for a message, whatever its access, in the class or a base class
		internal static MethodInfo messageMethod(Type type, string name, object value)
		{
			string key = type.FullName + ":" + name + ":" + (value == null ? "" : value.GetType().Name);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo none = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethod) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)) && (value != null || found == null)) found = m;
					else if (ps.Length == 0) none = m;
				}
				if (found == null || value == null && none != null) found = none ?? found;
			}
			methods[key] = found;
			return found;
		}

		internal static void message(MonoBehaviour target, string name)
		{
			MethodInfo m = messageMethod(target.GetType(), name, null);
			if (m != null) call(target, m, m.GetParameters().Length == 0 ? null : new object[] { null }, false);
		}

		internal static object call(object target, MethodInfo m, object[] args, bool rethrow)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				if (rethrow) throw e.InnerException;
				report(e.InnerException);
				return null;
			}
		}

		internal static void report(Exception e)
		{
			errors.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		internal static void queueDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void destroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) retire(mb);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.activeInHierarchy) go.deactivate();
			retireTree(go);
			go.transform.setParentRaw(null);
		}

		static void retireTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) retire(mb);
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToArray()) retireTree(child.gameObject);
		}

		static void retire(MonoBehaviour mb)
		{
			if (mb.live) mb.disable();
			if (mb.awake) message(mb, "OnDestroy");
			stopCoroutines(mb, null);
			invokes.RemoveAll(i => i.owner == mb);
			mb.destroyed = true;
		}

		internal static void stopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && (which == null || which(c))) c.done = true;
		}

		internal static Object resource(string path)
		{
			Object o;
			return resources.TryGetValue(path, out o) ? o : null;
		}

		internal static AsyncOperation requestLoad(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation { additive = additive };
			pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		// a requested load takes effect at the start of the next frame, as in Unity
		static void loadPending()
		{
			while (pendingLoads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation> load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				if (!load.Value.additive)
					foreach (GameObject go in liveObjects())
						if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) destroyNow(go);
				Action build;
				if (scenes.TryGetValue(load.Key, out build)) Build(build);
				else Debug.LogWarning("Level '" + load.Key + "' has no scene registered");
				load.Value.isDone = true;
				if (load.Value.additive) continue;
				Application.loadedLevelName = load.Key;
				// The index is the order in which RegisterScene first saw the name, or -1 for a
				// name never registered; Unity takes it from the scene list of the build settings.
				Application.loadedLevel = sceneOrder.IndexOf(load.Key);
				foreach (MonoBehaviour mb in liveBehaviours())
				{
					MethodInfo m = messageMethod(mb.GetType(), "OnLevelWasLoaded", Application.loadedLevel);
					if (m != null) call(mb, m, new object[] { Application.loadedLevel }, false);
				}
			}
		}

		internal static Type findType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			return null;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 1f / 60f;
		/// <summary>
		/// A fixed, scaled step each frame. Unity measures the real time between frames instead.
		/// </summary>
		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void advance()
		{
			time += deltaTime;
			// Advances by fixedDeltaTime each frame, not by the wall clock as in Unity.
			realtimeSinceStartup += fixedDeltaTime;
			frameCount++;
		}
	}

	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public sealed class AsyncOperation : YieldInstruction
	{
		internal bool additive;
		/// <summary>
		/// Ignored here: the load still finishes at the next frame, and progress is only 0 or 1. In
		/// Unity, false holds the load at 0.9 progress with isDone false.
		/// </summary>
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name) { Host.requestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Host.requestLoad(name, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.requestLoad(name, true); }
		public static void Quit() { Host.quitRequested = true; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.resource(path); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		/// <summary>
		/// Only a one-type constructor. Unity's RequireComponent also takes two or three types.
		/// </summary>
		public RequireComponent(Type type) { this.type = type; }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// min and max are dropped. Unity's RangeAttribute keeps them in its min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
