// Stand-in for Unity's Resources and Instantiate: Resources.Load reads the program's Resources folder,
// where a prefab is a plain JSON text (objects, children, components and their field values, references
// by path inside the prefab) and a .txt file a TextAsset; missing art comes back as a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(Folder, path);
			// A component type asked of a prefab (or of missing art) is that component on its root.
			bool component = typeof(Component).IsAssignableFrom(type);
			if (File.Exists(file + ".json")) return component ? ((GameObject)Prefab(file + ".json")).GetComponent(type) : Prefab(file + ".json");
			if (File.Exists(file + ".txt")) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			// Missing art: a blank placeholder of the asked type.
			if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(Path.GetFileName(path), false);
			if (component && !type.IsAbstract) { GameObject go = new GameObject(Path.GetFileName(path), false); return go.GetComponent(type) ?? go.AddComponent(type); }
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
			Object placeholder = (Object)Activator.CreateInstance(type);
			placeholder.name = Path.GetFileName(path);
			return placeholder;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type type)
		{
			string dir = Path.Combine(Folder, path);
			List<Object> list = new List<Object>();
			if (File.Exists(dir + ".json")) list.Add(Prefab(dir + ".json"));
			if (Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir, "*.json").OrderBy(f => f)) list.Add(Prefab(f));
			return list.Where(type.IsInstanceOfType).ToArray();
		}

		static Object Prefab(string file)
		{
			Object o;
			if (!cache.TryGetValue(file, out o)) cache[file] = o = Prefabs.FromJson(File.ReadAllText(file));
			return o;
		}
	}

	internal static class Prefabs
	{
		static Dictionary<string, Type> types;
		static readonly JsonDocumentOptions Options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

		// Instantiate: copies an object with its children and components; references inside the copy point
		// at the copy, as Unity's do.
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (copy.name == source.name) copy.name = source.name + "(Clone)";
			Engine.Enliven(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfFlag = source.activeSelfFlag;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObjectRef = go;
				if (c is Behaviour) ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform)
			{
				GameObject cg = CopyTree(child.gameObject, map);
				cg.transform.SetParent(go.transform, false);
			}
			return go;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			// Every instance field is copied, private ones included, so the clone keeps the
			// source's values even in fields Unity does not serialize. Unity's Instantiate copies
			// only serialized fields and leaves the others at their initial values.
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			if (v is Object) { Object mapped; return map.TryGetValue((Object)v, out mapped) ? mapped : v; }
			if (depth > 3) return v;
			if (v is Array)
			{
				Array a = (Array)v, b = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return b;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in (IList)v) list.Add(CopyValue(item, map, depth + 1));
				return list;
			}
			if (v.GetType().Namespace == null || !v.GetType().Namespace.StartsWith("System"))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
				foreach (FieldInfo f in Fields(v.GetType())) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}

		internal static Type FindType(string name)
		{
			if (types == null)
			{
				types = new Dictionary<string, Type>();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					foreach (Type t in a.GetTypes().Where(t => typeof(Component).IsAssignableFrom(t)))
					{
						types[t.Name] = t;
						if (t.FullName != t.Name) types[t.FullName] = t;
					}
			}
			Type found;
			if (!types.TryGetValue(name, out found)) { types = null; throw new Exception("Unknown component in prefab: " + name); }
			return found;
		}

		// A prefab from JSON: {"name":..,"active":..,"tag":..,"components":{"Type":{"field":value}},"children":[..]}.
		internal static GameObject FromJson(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json, Options))
			{
				List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
				GameObject root = Build(doc.RootElement, pending);
				foreach (var p in pending)
					foreach (JsonProperty prop in p.Value.EnumerateObject())
						SetMember(p.Key, prop.Name, prop.Value, root);
				return root;
			}
		}

		static GameObject Build(JsonElement e, List<KeyValuePair<Component, JsonElement>> pending)
		{
			JsonElement v;
			// A part kept in a file of its own: {"prefab":"UI/Parts/MainMenu"}; its paths start at the outer root.
			if (e.TryGetProperty("prefab", out v))
				using (JsonDocument part = JsonDocument.Parse(File.ReadAllText(Path.Combine(Resources.Folder, v.GetString() + ".json")), Options))
					return Build(part.RootElement.Clone(), pending);
			GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", false);
			if (e.TryGetProperty("active", out v)) go.activeSelfFlag = v.GetBoolean();
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
			if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("components", out v))
				foreach (JsonProperty c in v.EnumerateObject())
				{
					Component comp = (Component)Activator.CreateInstance(FindType(c.Name), true);
					comp.gameObjectRef = go;
					go.components.Add(comp);
					pending.Add(new KeyValuePair<Component, JsonElement>(comp, c.Value));
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement child in v.EnumerateArray()) Build(child, pending).transform.SetParent(go.transform, false);
			return go;
		}

		static void SetMember(object target, string name, JsonElement value, GameObject root)
		{
			Type type = target.GetType();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase;
			FieldInfo f = null;
			PropertyInfo p = null;
			for (Type t = type; t != null && f == null && p == null; t = t.BaseType)
			{
				f = t.GetField(name, flags | BindingFlags.DeclaredOnly) ?? t.GetField(name + "Name", flags | BindingFlags.DeclaredOnly);
				if (f == null) p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
			}
			if (p != null && !p.CanWrite) p = null;
			if (f == null && p == null)
			{
				if (name != "component") Debug.LogWarning("Prefab field " + type.Name + "." + name + " not found");
				return;
			}
			Type memberType = f != null ? f.FieldType : p.PropertyType;
			object v = Convert(value, memberType, root);
			if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
		}

		static GameObject At(GameObject root, string path)
		{
			Transform t = path == "" || path == root.name ? root.transform : root.transform.Find(path);
			if (t == null) throw new Exception("Prefab path not found: " + path);
			return t.gameObject;
		}

		static object Convert(JsonElement v, Type type, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (type == typeof(string)) return v.GetString();
			if (type == typeof(bool)) return v.GetBoolean();
			if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
			if (type.IsPrimitive || type == typeof(decimal)) return System.Convert.ChangeType(v.GetDouble(), type);
			if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color))
			{
				float[] n = v.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray();
				if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
				if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
				return new Vector3(n[0], n[1], n[2]);
			}
			if (typeof(Object).IsAssignableFrom(type) && v.ValueKind == JsonValueKind.String)
			{
				string s = v.GetString();
				if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type)) return Resources.Load(s, type);
				if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), typeof(GameObject));
				GameObject go = At(root, s);
				return type == typeof(GameObject) ? (object)go : go.GetComponent(type);
			}
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
				foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(x, element, root));
				if (!type.IsArray) return list;
				Array a = Array.CreateInstance(element, list.Count);
				list.CopyTo(a, 0);
				return a;
			}
			if (v.ValueKind == JsonValueKind.Object)
			{
				object o = Activator.CreateInstance(type, true);
				JsonElement target, component, method;
				// An event entry: the target object, its component (or the one that has the method), the method.
				if (v.TryGetProperty("target", out target) && target.ValueKind == JsonValueKind.String)
				{
					GameObject go = At(root, target.GetString());
					Component c = v.TryGetProperty("component", out component) ? go.GetComponent(FindType(component.GetString()))
						: go.components.FirstOrDefault(x => v.TryGetProperty("method", out method) && Engine.Method(x.GetType(), method.GetString()) != null);
					foreach (JsonProperty prop in v.EnumerateObject())
						if (prop.Name != "target") SetMember(o, prop.Name, prop.Value, root);
					FieldInfo tf = type.GetField("target", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? type.GetField("mTarget", BindingFlags.Instance | BindingFlags.NonPublic);
					if (tf != null) tf.SetValue(o, c);
					else type.GetProperty("target").SetValue(o, c);
					return o;
				}
				foreach (JsonProperty prop in v.EnumerateObject()) SetMember(o, prop.Name, prop.Value, root);
				return o;
			}
			throw new Exception("Prefab value " + v + " does not fit " + type.Name);
		}
	}
}
