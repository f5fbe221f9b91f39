// Stand-in for the Unity engine's Transform: the object tree (parent, children, Find) and positions.
// A world position is the parent's, plus the local position turned by the parent's rotation and scaled by
// its lossy scale (the local scales up the tree, as Unity's without skew).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		Self
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		/// <summary>Moves the object under p; with worldPositionStays its world position is kept.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_Parent))
				return;
			GameObject go = gameObject;
			bool was = go.activeInHierarchy;
			Vector3 world = position;
			Quaternion worldRot = rotation;
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			else
				FrameLoop.RemoveRoot(go);
			m_Parent = p;
			if (p != null)
				p.m_Children.Add(this);
			else
				FrameLoop.AddRoot(go);
			if (worldPositionStays)
			{
				position = world;
				rotation = worldRot;
			}
			bool now = go.activeInHierarchy;
			if (now && !was)
				FrameLoop.Activate(go);
			else if (was && !now)
				FrameLoop.Deactivate(go);
		}

		public Transform root
		{
			get { return m_Parent == null ? this : m_Parent.root; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		/// <summary>The child of that name, or the descendant at a path "a/b"; null when absent.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.m_Children)
					if (child.name == part)
					{
						next = child;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
	}
}
