// Stand-in for NGUI's UICamera: the global drag event (no one drags here unless a caller raises it), and
// the tap (stand-in only, the player's click): NGUI gives a touch only to an enabled collider, the topmost
// one under the finger. Here the finger is at the tapped object's position; the colliders under it are the
// active, enabled BoxColliders whose box (as the triggers see it, in x and y) holds that point, and the
// topmost is the one of highest depth of the UIWidget on its object (0 without one). So a tap on a disabled
// collider, or under a collider of higher depth (a lock), does nothing; at equal depth (nothing keeps a
// camera distance here) the tapped object gets it, also when it has no collider (the prefabs give one only
// where the code turns it).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public static VectorDelegate onDrag;

	/// <summary>Sends OnClick to go when the tap reaches it.</summary>
	public static void Tap(GameObject go)
	{
		Collider own = go.GetComponent<Collider>();
		if (own != null && !own.enabled)
			return;
		Vector3 p = go.transform.position;
		foreach (GameObject root in FrameLoop.Roots)
			foreach (BoxCollider box in root.GetComponentsInChildren<BoxCollider>())
			{
				Vector3 c = Triggers.Center(box, out Vector3 half);
				if (box.enabled && Depth(box.gameObject) > Depth(go) && Mathf.Abs(p.x - c.x) <= half.x && Mathf.Abs(p.y - c.y) <= half.y)
					return;
			}
		go.SendMessage("OnClick");
	}

	static int Depth(GameObject go)
	{
		UIWidget widget = go.GetComponent<UIWidget>();
		return widget != null ? widget.depth : 0;
	}
}
