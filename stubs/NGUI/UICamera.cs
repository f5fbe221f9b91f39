// Stand-in for NGUI's UICamera: the global drag event (no one drags here unless a caller raises it).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public static VectorDelegate onDrag;
}
