// Stand-in for the Unity engine's UnityEngine.Object: names, instance ids, the "destroyed equals null"
// rule, deferred Destroy and Instantiate as a deep copy of the object tree. No renderer, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		readonly int m_Id = ++s_NextId;
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public int GetInstanceID()
		{
			return m_Id;
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return m_Id;
		}

		/// <summary>Destroys at the end of the frame (or after t seconds of game time).</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (!IsNull(obj))
				FrameLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj))
				obj.DestroyNow();
		}

		internal virtual void DestroyNow()
		{
			m_Destroyed = true;
		}

		/// <summary>Keeps the root object when a scene is loaded.</summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			if (go != null)
				FrameLoop.s_Persistent.Add(go.transform.root.gameObject);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, parent);
		}
	}

	/// <summary>Instantiate: copies the tree with the components' serialized fields, as the engine does.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			// In this stub, anything other than a GameObject or a Component fails this cast with
			// an InvalidCastException. Unity's Instantiate also copies other objects, such as a
			// ScriptableObject.
			GameObject srcGo = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone;
			FrameLoop.s_Suspend++;
			try
			{
				clone = CloneTree(srcGo, map);
				foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
					if (pair.Key is Component src && !(src is Transform))
						CopyFields(src, pair.Value, map);
			}
			finally
			{
				FrameLoop.s_Suspend--;
			}
			clone.name = srcGo.name + "(Clone)";
			clone.transform.SetParent(parent, false);
			clone.transform.localPosition = srcGo.transform.localPosition;
			FrameLoop.Activate(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.layer = src.layer;
			go.tag = src.tag;
			go.m_ActiveSelf = src.m_ActiveSelf;
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[src] = go;
			map[st] = t;
			foreach (Component comp in src.m_Components)
			{
				if (comp is Transform)
					continue;
				map[comp] = go.AddComponent(comp.GetType());
			}
			foreach (Transform child in st.m_Children)
				CloneTree(child.gameObject, map).transform.SetParent(t, false);
			return go;
		}

		static bool IsEngineType(Type t)
		{
			return t.Assembly == typeof(Object).Assembly;
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b)
				((Behaviour)dst).m_Enabled = b.m_Enabled;
			for (Type type = src.GetType(); type != null && type != typeof(object) && type != typeof(MonoBehaviour)
				&& type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				bool engine = IsEngineType(type);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					if (!engine && !IsSerializable(f.FieldType))
						continue;
					f.SetValue(dst, CloneValue(f.GetValue(src), map, engine));
				}
			}
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializable(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsSerializable && !t.IsAbstract;
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, bool engine)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			if (v is Object o)
				return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array arr)
			{
				var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++)
					copy.SetValue(CloneValue(arr.GetValue(i), map, engine), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list)
					copy.Add(CloneValue(e, map, engine));
				return copy;
			}
			// Dictionaries are copied entry by entry in this stub, and a public Dictionary field
			// passes IsSerializable because the Dictionary class is marked serializable. Unity
			// does not serialize dictionaries, so its Instantiate leaves such a field as the new
			// object's construction made it.
			if (v is IDictionary dict)
			{
				var copy = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in dict)
					copy[e.Key] = CloneValue(e.Value, map, engine);
				return copy;
			}
			if (!engine && !v.GetType().IsSerializable)
				return v;
			object clone = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, clone, map);
			return clone;
		}
	}
}
