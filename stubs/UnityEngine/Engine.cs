// Stand-in for Unity's engine loop: the scene, the messages and the frame order that the game's scripts rely on.
// A frame is a fixed 0.02 s: FixedUpdate (not while Time.timeScale is 0), Update, coroutines, Invoke timers,
// LateUpdate, then pending destroys.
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
		public static TextWriter Out = Console.Out;
		/// <summary>The host adds each scene's stand-in content when that scene loads.</summary>
		public static Action<string> SceneBuilder = name => { };
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static string pendingScene;
		static AsyncOperation pendingLoad;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

		public static void Print(string line) { Out.WriteLine(line); Out.Flush(); }

		/// <summary>Starts the engine on a scene, as a player starting the game does.</summary>
		public static void LoadFirstScene(string scene)
		{
			Application.loadedLevelName = scene;
			SceneBuilder(scene);
		}

		internal static AsyncOperation RequestLoad(string scene)
		{
			pendingScene = scene;
			return pendingLoad = new AsyncOperation();
		}

		public static void Frame()
		{
			Time.frameCount++;
			Input.BeginFrame();
			if (pendingLoad != null)
			{
				AsyncOperation op = pendingLoad;
				pendingLoad = null;
				foreach (GameObject root in roots.Where(r => !r.kept).ToList()) DestroyNow(root);
				Application.loadedLevelName = pendingScene;
				SceneBuilder(pendingScene);
				op.isDone = true;
			}
			RunStarts();
			// Each frame lasts exactly Time.fixedDeltaTime of unscaled time and runs FixedUpdate
			// at most once. Unity's frames vary in length and may run FixedUpdate zero or several
			// times.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.unscaledDeltaTime = Time.fixedDeltaTime;
			if (Time.timeScale > 0) BroadcastAll("FixedUpdate");
			BroadcastAll("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && !Step(c)) coroutines.Remove(c);
			foreach (Invocation i in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method, null);
			}
			BroadcastAll("LateUpdate");
			foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			Time.time += Time.deltaTime;
			Input.EndFrame();
		}

		static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				MonoBehaviour b = pendingStart[0];
				pendingStart.RemoveAt(0);
				if (!b || b.started) continue;
				if (!b.gameObject.activeInHierarchy || !b.enabled) continue;
				b.started = true;
				Call(b, "Start", null);
			}
		}

		static void BroadcastAll(string method)
		{
			foreach (MonoBehaviour b in AllComponents(false).OfType<MonoBehaviour>().Where(b => b.started).ToList())
				if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, method, null);
		}

		/// <summary>Runs a coroutine on until it waits; false once it has ended.</summary>
		internal static bool Step(Coroutine c)
		{
			if (!c.owner) return false;
			if (c.waiting is AsyncOperation op && !op.isDone) return true;
			if (c.waiting is WaitForSeconds && Time.time < c.resumeAt) return true;
			try
			{
				if (!c.routine.MoveNext()) return false;
			}
			catch (Exception e) { Report(e); return false; }
			// Only an unfinished AsyncOperation or a WaitForSeconds holds a coroutine back.
			// Anything else it yields, including another coroutine or a WaitForEndOfFrame, lets it
			// run again on the next frame. Unity instead waits for an inner coroutine to end and
			// resumes end-of-frame waits in the same frame.
			c.waiting = c.routine.Current;
			if (c.waiting is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
			return true;
		}

		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Print("error: " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
		}

		/// <summary>Calls a method by name, private ones too, converting a numeric argument to its parameter type.</summary>
		internal static bool Call(MonoBehaviour target, string method, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), method);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
			try { m.Invoke(target, args); }
			catch (Exception e) { Report(e); }
			return true;
		}

		internal static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type == typeof(int)) return (int)Math.Round(System.Convert.ToDouble(value));
			return System.Convert.ChangeType(value, type);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return methods[key] = found;
		}

		/// <summary>Awake and OnEnable for every active behaviour below go, then queues Start.</summary>
		internal static void Activate(GameObject go)
		{
			foreach (GameObject g in Subtree(go).ToList())
				if (g.activeInHierarchy)
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour b)) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
			if (!b.started) pendingStart.Add(b);
		}

		internal static void Broadcast(GameObject go, string method, bool onlyActive)
		{
			foreach (GameObject g in Subtree(go).ToList())
				if (!onlyActive || g.activeInHierarchy)
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
						if (b.awoken && b.enabled) Call(b, method, null);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			// A destroy sends only OnDisable, and OnDestroy is never called here, whereas Unity
			// calls OnDestroy on each awoken behaviour that is destroyed.
			if (obj is Component c)
			{
				if (c is MonoBehaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)obj;
			if (go.activeInHierarchy && go.InScene) Broadcast(go, "OnDisable", true);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			else roots.Remove(go);
			foreach (GameObject g in Subtree(go).ToList())
			{
				g.destroyed = true;
				foreach (Component k in g.components) k.destroyed = true;
			}
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Subtree(child.gameObject)) yield return g;
		}

		/// <summary>Active objects of the scene, in hierarchy order.</summary>
		public static IEnumerable<GameObject> SceneObjects()
		{
			return roots.ToList().SelectMany(Subtree).Where(g => !g.destroyed && g.activeInHierarchy);
		}

		internal static IEnumerable<Component> AllComponents(bool inactiveToo)
		{
			return (inactiveToo ? roots.ToList().SelectMany(Subtree) : SceneObjects()).SelectMany(g => g.components.ToList());
		}

		/// <summary>An active scene object by name, or by a path such as "Canvas(Clone)/Button_OK".</summary>
		public static GameObject FindPath(string path)
		{
			int slash = path.IndexOf('/');
			if (slash < 0) return GameObject.Find(path);
			foreach (GameObject root in SceneObjects().Where(g => g.name == path.Substring(0, slash)))
			{
				Transform t = root.transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform))
					foreach (FieldInfo f in Prefabs.Fields(from.GetType())) f.SetValue(pair.Value, CopyValue(f.GetValue(from), map));
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = position ?? original.transform.position;
			copy.transform.localRotation = rotation ?? original.transform.rotation;
			roots.Add(copy);
			if (copy.activeSelf) Activate(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name, original.transform is RectTransform) { tag = original.tag, activeSelfValue = original.activeSelfValue, isStatic = original.isStatic };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			if (original.transform is RectTransform r) ((RectTransform)copy.transform).sizeDelta = r.sizeDelta;
			foreach (Component c in original.components.Skip(1))
			{
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				if (c is Behaviour b) ((Behaviour)map[c]).enabledValue = b.enabledValue;
			}
			foreach (Transform child in original.transform.children)
			{
				Transform t = CopyTree(child.gameObject, map).transform;
				t.parentValue = copy.transform;
				copy.transform.children.Add(t);
			}
			return copy;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value != null && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().Assembly != typeof(object).Assembly && !(value is string))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(value), map));
				return copy;
			}
			return value;
		}

		/// <summary>Clears the scene and the engine's state, as a new start of the program does.</summary>
		public static void Reset()
		{
			roots.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); pendingStart.Clear();
			pendingLoad = null;
			Time.time = 0; Time.timeScale = 1; Time.frameCount = 0;
			Input.Clear();
			PlayerPrefs.Reload();
			Resources.Unload();
			Unibiller.Reset();
			DarkTonic.MasterAudio.MasterAudio.Reset();
			AdmobAd.Reset();
		}
	}
}
