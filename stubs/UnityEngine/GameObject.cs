// Stand-in for the Unity engine's GameObject: components, the active flag with Awake/OnEnable/OnDisable,
// layer and tag, component lookups in the object and its children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		/// <summary>A prefab asset: outside the scene, it gets no engine messages.</summary>
		internal bool m_IsAsset;
		readonly Transform m_Transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			m_IsAsset = FrameLoop.s_BuildingAsset > 0;
			m_Transform = new Transform();
			Attach(m_Transform);
			FrameLoop.AddRoot(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf || m_IsAsset || m_Destroyed)
					return false;
				Transform p = m_Transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (value && !was)
				FrameLoop.Activate(this);
			else if (!value && was)
				FrameLoop.Deactivate(this);
		}

		public bool CompareTag(string t)
		{
			return tag == t;
		}

		/// <summary>Calls the named method on every behaviour of this object that has one.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_Destroyed)
					FrameLoop.Send(mb, methodName, value == null ? new object[0] : new[] { value });
		}

		void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb && !m_IsAsset)
				FrameLoop.Register(mb);
			if (activeInHierarchy && FrameLoop.s_Suspend == 0)
				FrameLoop.Activate(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed)
					list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy && !go.m_IsAsset)
				return;
			if (go.m_IsAsset && !includeInactive && !go.m_ActiveSelf)
				return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.m_Transform.m_Children)
				Collect(child.gameObject, includeInactive, list);
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed)
				return;
			if (activeInHierarchy)
				FrameLoop.Deactivate(this);
			Transform p = m_Transform.m_Parent;
			if (p != null)
			{
				p.m_Children.Remove(m_Transform);
				m_Transform.m_Parent = null;
			}
			else
				FrameLoop.RemoveRoot(this);
			DestroyTree(this);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.m_Components.ToArray())
				c.DestroyComponent(false);
			go.m_Destroyed = true;
		}

		internal void RemoveComponent(Component c)
		{
			m_Components.Remove(c);
		}
	}
}
