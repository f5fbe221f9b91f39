// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: the messages Awake, OnEnable,
// Start, Update, OnDisable, OnDestroy (called by name, as the engine does) and coroutines.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		internal override void DestroyNow()
		{
			if (this is Transform)
				m_GameObject.DestroyNow();
			else
				DestroyComponent(true);
		}

		internal void DestroyComponent(bool detach)
		{
			if (m_Destroyed)
				return;
			if (this is MonoBehaviour mb)
				FrameLoop.DestroyBehaviour(mb, detach);
			m_Destroyed = true;
			if (detach)
				m_GameObject.RemoveComponent(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (this is MonoBehaviour mb && m_GameObject != null && m_GameObject.activeInHierarchy && mb.m_Awoken)
					FrameLoop.Send(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		/// <summary>Runs the routine at once up to its first yield, then once a frame after Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return FrameLoop.StartCoroutine(this, routine);
		}
	}
}
