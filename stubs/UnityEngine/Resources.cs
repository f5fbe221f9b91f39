// Stand-in for the Unity engine's asset loading. A prefab is read from res/prefabs/<name>.json:
//   {"name":…, "active":true, "layer":…, "tag":…, "components":{"TypeName":{"field":value,…}}, "children":[…]}
// A field value "@child/path" or "@child/path:TypeName" refers to that object or component in the same
// prefab ("@" alone is the root); a plain string in a GameObject or component field loads that prefab.
// An asset with no file is art: it loads as an empty placeholder of that name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class Application
	{
		static string s_Res;

		/// <summary>The game's shipped data: the nearest res/ folder up from here.</summary>
		public static string streamingAssetsPath
		{
			get { return s_Res ?? (s_Res = FindUp("res")); }
		}

		/// <summary>Stand-in only: the nearest folder rel up from the working folder or the program's (else rel in
		/// the working folder).</summary>
		internal static string FindUp(string rel)
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, rel)))
						return Path.Combine(d.FullName, rel);
			return Path.GetFullPath(rel);
		}

		/// <summary>The player's own writable folder: GAME_DATA, or game-data in the temp folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string data = Environment.GetEnvironmentVariable("GAME_DATA");
				return string.IsNullOrEmpty(data) ? Path.Combine(Path.GetTempPath(), "game-data") : data;
			}
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		public static T Load<T>(string path) where T : Object
		{
			string key = typeof(T).Name + ":" + path;
			if (!s_Cache.TryGetValue(key, out Object asset))
				s_Cache[key] = asset = typeof(T) == typeof(GameObject) ? LoadPrefab(path) : Placeholder(typeof(T), path);
			return asset as T;
		}

		internal static void ClearCache()
		{
			s_Cache.Clear();
		}

		static Object Placeholder(Type type, string path)
		{
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = Path.GetFileName(path);
			return o;
		}

		static GameObject LoadPrefab(string path)
		{
			string file = Path.Combine(Application.streamingAssetsPath, "prefabs", path + ".json");
			FrameLoop.s_BuildingAsset++;
			try
			{
				// A prefab path with no JSON file gives an empty GameObject of that name in this
				// stub, while Unity's Resources.Load returns null.
				if (!File.Exists(file))
					return new GameObject(Path.GetFileName(path));
				var pending = new List<KeyValuePair<object, JObject>>();
				GameObject root = Build(JObject.Parse(File.ReadAllText(file)), Path.GetFileName(path), pending);
				foreach (var p in pending)
					Fill(p.Key, p.Value, root);
				return root;
			}
			finally
			{
				FrameLoop.s_BuildingAsset--;
			}
		}

		static GameObject Build(JObject j, string defaultName, List<KeyValuePair<object, JObject>> pending)
		{
			var go = new GameObject((string)j["name"] ?? defaultName);
			go.m_ActiveSelf = (bool?)j["active"] ?? true;
			JToken layer = j["layer"];
			if (layer != null)
				go.layer = layer.Type == JTokenType.Integer ? (int)layer : LayerMask.NameToLayer((string)layer);
			go.tag = (string)j["tag"] ?? go.tag;
			if (j["components"] is JObject comps)
				foreach (JProperty p in comps.Properties())
				{
					Type t = FindType(p.Name) ?? throw new ArgumentException("Unknown component type " + p.Name);
					Component c = t == typeof(Transform) ? go.transform : go.AddComponent(t);
					pending.Add(new KeyValuePair<object, JObject>(c, (JObject)p.Value));
				}
			if (j["children"] is JArray children)
				foreach (JObject child in children)
					Build(child, "GameObject", pending).transform.SetParent(go.transform, false);
			return go;
		}

		static void Fill(object target, JObject values, GameObject root)
		{
			foreach (JProperty p in values.Properties())
			{
				for (Type t = target.GetType(); t != null; t = t.BaseType)
				{
					const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
					FieldInfo f = t.GetField(p.Name, flags);
					if (f != null)
					{
						f.SetValue(target, Convert(p.Value, f.FieldType, root));
						break;
					}
					PropertyInfo prop = t.GetProperty(p.Name, flags);
					if (prop != null && prop.CanWrite)
					{
						prop.SetValue(target, Convert(p.Value, prop.PropertyType, root));
						break;
					}
					if (t.BaseType == null)
						throw new ArgumentException(target.GetType().Name + " has no field " + p.Name);
				}
			}
		}

		static object Convert(JToken tok, Type type, GameObject root)
		{
			if (tok.Type == JTokenType.Null)
				return null;
			if (typeof(Object).IsAssignableFrom(type))
			{
				bool sceneObject = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
				if (tok.Type == JTokenType.String && sceneObject)
				{
					string s = (string)tok;
					if (s.StartsWith("@"))
						return Resolve(root, s.Substring(1), type);
					GameObject prefab = Load<GameObject>(s);
					return type == typeof(GameObject) ? prefab : (object)prefab.GetComponent(type);
				}
				var asset = (Object)Activator.CreateInstance(type, true);
				Fill(asset, (JObject)tok, root);
				return asset;
			}
			if (tok is JArray arr && (type == typeof(Vector3) || type == typeof(Color)))
			{
				float F(int i, float d) => i < arr.Count ? (float)arr[i] : d;
				if (type == typeof(Color))
					return new Color(F(0, 0), F(1, 0), F(2, 0), F(3, 1));
				return new Vector3(F(0, 0), F(1, 0), F(2, 0));
			}
			if (type.IsEnum && tok.Type == JTokenType.String)
				return Enum.Parse(type, (string)tok);
			if (type.IsArray)
			{
				var items = (JArray)tok;
				Array a = Array.CreateInstance(type.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++)
					a.SetValue(Convert(items[i], type.GetElementType(), root), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (JToken item in (JArray)tok)
					list.Add(Convert(item, type.GetGenericArguments()[0], root));
				return list;
			}
			if (tok is JObject obj && type.IsClass && type != typeof(string))
			{
				object o = Activator.CreateInstance(type, true);
				Fill(o, obj, root);
				return o;
			}
			return tok.ToObject(type);
		}

		static object Resolve(GameObject root, string reference, Type type)
		{
			string[] parts = reference.Split(':');
			Transform t = parts[0].Length == 0 ? root.transform : root.transform.Find(parts[0]);
			if (t == null)
				throw new ArgumentException("No object " + parts[0] + " in prefab " + root.name);
			if (parts.Length > 1)
				type = FindType(parts[1]);
			return type == typeof(GameObject) ? t.gameObject : (object)t.gameObject.GetComponent(type);
		}

		/// <summary>A type of the game or the stand-ins by its name (or full name, for a namespaced one).</summary>
		public static Type FindType(string name)
		{
			if (s_Types.TryGetValue(name, out Type found))
				return found;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in asm.GetTypes())
					if (t.FullName == name || (found == null && t.Name == name && typeof(Component).IsAssignableFrom(t)))
						found = t;
			if (found != null)
				s_Types[name] = found;
			return found;
		}
	}
}
