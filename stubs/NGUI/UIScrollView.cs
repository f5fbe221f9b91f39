// Stand-in for NGUI's UIScrollView: its content is scrolled by moving this object; ResetPosition scrolls
// back to the start. Nothing is clipped or drawn, so UpdatePosition (scroll bars) has nothing to do.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
		transform.localPosition = Vector3.zero;
	}

	public void UpdatePosition()
	{
	}
}
