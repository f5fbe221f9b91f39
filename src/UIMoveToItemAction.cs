/*
 * Scrolls a scroll view to one of its items: the line that holds the item comes to the top of the
 * view, at once or springing there. Lines are itemHeight apart.
 */
using UnityEngine;

public class UIMoveToItemAction : MonoBehaviour
{
	public UIScrollView scrollView;
	public float itemHeight = 100f;

	/// <summary>perLine is the number of items a line holds.</summary>
	public void MoveToIndex(int index, bool immediately, int perLine)
	{
		Vector3 pos = scrollView.transform.localPosition;
		Vector3 target = new Vector3(pos.x, index / perLine * itemHeight, pos.z);
		if (immediately)
		{
			scrollView.transform.localPosition = target;
			return;
		}
		SpringPanel spring = BJUtility.AddComponentIfNull<SpringPanel>(scrollView.gameObject);
		spring.target = target;
		spring.enabled = true;
	}
}
