// Stand-in for Unity's engine (UnityEngine): the object model the game's scripts run on.
// Plain: only the members the scripts and the host call, with Unity's behaviour where the scripts rely on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// Only a GameObject can be cloned in this stub, because a component passed here fails the
		/// cast and throws. Unity instead clones the component's GameObject and returns the
		/// matching component of the copy.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone((GameObject)original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		/// <summary>
		/// This marks the root of obj's hierarchy as kept even when obj is a child. Unity applies
		/// DontDestroyOnLoad only to root GameObjects, or components on them, and logs a warning
		/// for others.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}
		public static Object FindObjectOfType(Type type) { return Engine.AllComponents(false).FirstOrDefault(type.IsInstanceOfType); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.AllComponents(false).OfType<T>().ToArray(); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, kept, isAsset;
		public string tag = "Untagged";
		public bool isStatic;
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { Engine.roots.Add(this); }
		internal GameObject(string name, bool rect) { this.name = name; Attach(rect ? new RectTransform() : new Transform()); }

		internal Component Attach(Component c)
		{
			c.gameObjectValue = this;
			components.Add(c);
			// As Unity's serializer does, public arrays, lists, strings and [Serializable] fields start empty, not null.
			foreach (FieldInfo f in Prefabs.Fields(c.GetType()).Where(f => f.IsPublic && f.GetValue(c) == null))
			{
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (typeof(IList).IsAssignableFrom(t) || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
					f.SetValue(c, Activator.CreateInstance(t, true));
			}
			return c;
		}
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool InScene { get { return !destroyed && !transform.root.gameObject.isAsset; } }

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			bool wasActive = activeInHierarchy;
			if (!value) Engine.Broadcast(this, "OnDisable", true);
			activeSelfValue = value;
			if (value && !wasActive && activeInHierarchy && InScene) Engine.Activate(this);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>()
		{
			return Engine.Subtree(this).Where(g => g.activeInHierarchy || g.isAsset).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T c = (T)Attach(new T());
			if (activeInHierarchy && InScene) Engine.Wake(c);
			return c;
		}

		public void SendMessage(string method) { SendMessage(method, null); }
		public void SendMessage(string method, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, method, value);
		}
		public void SendMessageUpwards(string method, object value)
		{
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(method, value);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/")) return Engine.FindPath(name);
			return Engine.SceneObjects().FirstOrDefault(g => g.name == name);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.SceneObjects().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject gameObjectValue;
		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue.transform; } }
		public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
		public string tag { get { return gameObjectValue.tag; } }
		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy && gameObject.InScene) Engine.Call(mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (Engine.Step(c)) Engine.coroutines.Add(c);
			return c;
		}
		public void StopCoroutine(IEnumerator routine) { Engine.coroutines.RemoveAll(c => c.routine == routine); }
		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, at = Time.time + time }); }
		public bool IsInvoking(string method) { return Engine.invokes.Exists(i => i.owner == this && i.method == method); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waiting;
		internal float resumeAt;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasKept = root.gameObject.kept, wasActive = gameObject.activeInHierarchy;
			if (parentValue != null) parentValue.children.Remove(this); else Engine.roots.Remove(gameObject);
			parentValue = p;
			if (p != null) p.children.Add(this);
			else { Engine.roots.Add(gameObject); gameObject.kept = wasKept; }
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (wasActive && !gameObject.activeInHierarchy) Engine.Broadcast(gameObject, "OnDisable", false);
			else if (!wasActive && gameObject.activeInHierarchy && gameObject.InScene) Engine.Activate(gameObject);
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 lossyScale { get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}
		/// <summary>
		/// This always returns an empty Matrix4x4 that ignores position, rotation and scale, unlike
		/// Unity, which returns the transform's actual local-to-world matrix.
		/// </summary>
		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4(); } }

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		/// <summary>
		/// Width here is always sizeDelta.x. In Unity, sizeDelta.x equals the rect width only when
		/// the horizontal anchors meet; otherwise the parent's size also counts.
		/// </summary>
		public Rect rect { get { return new Rect { width = sizeDelta.x }; } }
	}

	public struct Matrix4x4 { }

	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	/// <summary>
	/// This attribute stores nothing and nothing reads it, so AddComponent adds no required
	/// component. Unity adds the named type as well when it is missing.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
