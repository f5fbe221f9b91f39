// Stand-in for NGUI's SpringPanel: while enabled, springs its object to the target local position, then
// disables itself.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.deltaTime);
		if (Vector3.Distance(transform.localPosition, target) < 0.01f)
		{
			transform.localPosition = target;
			enabled = false;
		}
	}
}
