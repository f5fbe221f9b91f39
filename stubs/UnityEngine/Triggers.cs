// Stand-in for the Unity engine's physics, triggers only (not an engine API): once a frame, before Update,
// each pair of active, enabled BoxColliders that has begun to overlap sends OnTriggerEnter(other collider)
// to both objects. The boxes are axis-aligned at the object's position plus center, sized by the local
// scales up the tree.
using System.Collections.Generic;

namespace UnityEngine
{
	static class Triggers
	{
		static HashSet<long> s_Touching = new HashSet<long>();

		internal static void Step()
		{
			var boxes = new List<BoxCollider>();
			foreach (GameObject root in FrameLoop.Roots)
				foreach (BoxCollider box in root.GetComponentsInChildren<BoxCollider>())
					if (box.enabled)
						boxes.Add(box);
			var touching = new HashSet<long>();
			var entered = new List<BoxCollider[]>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					if (!Overlap(boxes[i], boxes[j]))
						continue;
					int a = boxes[i].GetInstanceID(), b = boxes[j].GetInstanceID();
					long key = (long)Mathf.Min(a, b) << 32 | (uint)Mathf.Max(a, b);
					touching.Add(key);
					if (!s_Touching.Contains(key))
						entered.Add(new[] { boxes[i], boxes[j] });
				}
			s_Touching = touching;
			foreach (BoxCollider[] pair in entered)
			{
				pair[0].gameObject.SendMessage("OnTriggerEnter", pair[1]);
				pair[1].gameObject.SendMessage("OnTriggerEnter", pair[0]);
			}
		}

		internal static void Reset()
		{
			s_Touching.Clear();
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 ca = Center(a, out Vector3 ha), cb = Center(b, out Vector3 hb);
			return Mathf.Abs(ca.x - cb.x) <= ha.x + hb.x && Mathf.Abs(ca.y - cb.y) <= ha.y + hb.y
				&& Mathf.Abs(ca.z - cb.z) <= ha.z + hb.z;
		}

		/// <summary>The box's centre in the world, and its half size.</summary>
		internal static Vector3 Center(BoxCollider box, out Vector3 half)
		{
			Vector3 s = box.transform.lossyScale;
			half = new Vector3(Mathf.Abs(box.size.x * s.x), Mathf.Abs(box.size.y * s.y), Mathf.Abs(box.size.z * s.z)) / 2;
			return box.transform.position + Vector3.Scale(box.center, s);
		}
	}
}
