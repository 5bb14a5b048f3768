// Stand-in for Unity's asset loading: builds a prefab's GameObject tree from its JSON file (format in DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Prefabs
	{
		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		static List<Action> pending = new List<Action>();

		internal static Type TypeByName(string name)
		{
			if (types.TryGetValue(name, out Type t)) return t;
			t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null)
				?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
					.FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x));
			if (t == null) throw new Exception("unknown type " + name);
			return types[name] = t;
		}

		/// <summary>The fields a component keeps: those declared below the engine's base classes.</summary>
		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		internal static GameObject Load(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }))
			{
				GameObject root = Build(doc.RootElement.Clone(), null);
				root.isAsset = true;
				return root;
			}
		}

		internal static void Resolve()
		{
			while (pending.Count > 0)
			{
				Action a = pending[0];
				pending.RemoveAt(0);
				a();
			}
		}

		static GameObject Build(JsonElement e, GameObject root)
		{
			JsonElement comps = e.TryGetProperty("components", out JsonElement c) ? c : default(JsonElement);
			var specs = comps.ValueKind == JsonValueKind.Array ? comps.EnumerateArray().ToList() : new List<JsonElement>();
			Func<JsonElement, string> typeOf = s => s.ValueKind == JsonValueKind.String ? s.GetString() : s.GetProperty("type").GetString();
			var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", specs.Any(s => typeOf(s) == "RectTransform"));
			root = root ?? go;
			if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
			if (e.TryGetProperty("active", out JsonElement active)) go.activeSelfValue = active.GetBoolean();
			if (e.TryGetProperty("position", out JsonElement p)) go.transform.localPosition = (Vector3)Value(p, typeof(Vector3), root);
			if (e.TryGetProperty("rotation", out JsonElement r)) go.transform.localRotation = Quaternion.Euler((Vector3)Value(r, typeof(Vector3), root));
			if (e.TryGetProperty("scale", out JsonElement sc)) go.transform.localScale = (Vector3)Value(sc, typeof(Vector3), root);
			foreach (JsonElement spec in specs)
			{
				Type t = TypeByName(typeOf(spec));
				Component comp = t == typeof(RectTransform) ? go.transform : go.Attach((Component)Activator.CreateInstance(t, true));
				if (spec.ValueKind == JsonValueKind.Object)
					pending.Add(() => SetFields(comp, spec, root));
			}
			if (e.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement child in children.EnumerateArray())
				{
					Transform ct = Build(child, root).transform;
					ct.parentValue = go.transform;
					go.transform.children.Add(ct);
				}
			return go;
		}

		static void SetFields(object target, JsonElement spec, GameObject root)
		{
			foreach (JsonProperty prop in spec.EnumerateObject())
			{
				if (prop.Name == "type") continue;
				if (prop.Name == "enabled") { ((Behaviour)target).enabledValue = prop.Value.GetBoolean(); continue; }
				FieldInfo f = target.GetType().GetField(prop.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?? throw new Exception(target.GetType().Name + " has no field " + prop.Name);
				f.SetValue(target, Value(prop.Value, f.FieldType, root));
			}
		}

		static object Value(JsonElement v, Type type, GameObject root)
		{
			if (typeof(Object).IsAssignableFrom(type)) return Ref(v.GetString(), type, root);
			if (type == typeof(string)) return v.GetString();
			if (type == typeof(bool)) return v.GetBoolean();
			if (type == typeof(int)) return v.GetInt32();
			if (type == typeof(float)) return v.GetSingle();
			if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
			if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color) || type == typeof(Quaternion))
			{
				float[] a = v.EnumerateArray().Select(x => x.GetSingle()).Concat(new float[] { 0, 0, 0, 1 }.Skip(v.GetArrayLength())).ToArray();
				if (type == typeof(Vector2)) return new Vector2(a[0], a[1]);
				if (type == typeof(Color)) return new Color(a[0], a[1], a[2], v.GetArrayLength() > 3 ? a[3] : 1);
				if (type == typeof(Quaternion)) return Quaternion.Euler(a[0], a[1], a[2]);
				return new Vector3(a[0], a[1], a[2]);
			}
			if (type.IsArray)
			{
				Array arr = Array.CreateInstance(type.GetElementType(), v.GetArrayLength());
				int i = 0;
				foreach (JsonElement x in v.EnumerateArray()) arr.SetValue(Value(x, type.GetElementType(), root), i++);
				return arr;
			}
			if (typeof(IList).IsAssignableFrom(type))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement x in v.EnumerateArray()) list.Add(Value(x, type.GetGenericArguments()[0], root));
				return list;
			}
			if (type == typeof(Events.PersistentCall))
			{
				var call = new Events.PersistentCall
				{
					target = Ref(v.GetProperty("target").GetString(), typeof(GameObject), root),
					type = v.GetProperty("type").GetString(),
					method = v.GetProperty("method").GetString()
				};
				MethodInfo m = Engine.FindMethod(TypeByName(call.type), call.method) ?? throw new Exception(call.type + " has no method " + call.method);
				if (v.TryGetProperty("arg", out JsonElement arg)) call.arg = Value(arg, m.GetParameters()[0].ParameterType, root);
				return call;
			}
			object o = Activator.CreateInstance(type, true);
			SetFields(o, v, root);
			return o;
		}

		static Object Ref(string path, Type type, GameObject root)
		{
			if (path == null) return null;
			if (path.StartsWith("@"))
			{
				bool component = typeof(Component).IsAssignableFrom(type);
				Object asset = Resources.Load(path.Substring(1), component ? typeof(GameObject) : type);
				if (asset == null) throw new Exception("missing asset " + path);
				return component ? ((GameObject)asset).GetComponent(type) : asset;
			}
			Transform t = path == "" ? root.transform : root.transform.Find(path);
			if (t == null) throw new Exception("no object " + path + " in " + root.name);
			if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
			return type == typeof(Transform) ? t : t.gameObject.GetComponent(type);
		}
	}
}

namespace UnityEngine.Events
{
	/// <summary>One call a button makes: a method of a component on its target, with an optional argument.</summary>
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string type, method;
		public object arg;

		public void Invoke()
		{
			GameObject go = target as GameObject;
			Component c = go == null ? null : go.GetComponent(Prefabs.TypeByName(type));
			if (c is MonoBehaviour b) Engine.Call(b, method, arg);
		}
	}
}
