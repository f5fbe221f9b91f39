// Stand-in for NGUI's UITweener and TweenTransform: PlayForward runs the tween over duration seconds of
// game time on the frame loop; TweenTransform moves its object from one transform's position to another's.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float mFactor = 1f;

	public void PlayForward()
	{
		mFactor = 0f;
		enabled = true;
	}

	void Update()
	{
		if (mFactor >= 1f)
			return;
		mFactor = duration > 0f ? Mathf.Min(1f, mFactor + Time.deltaTime / duration) : 1f;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float factor)
	{
		transform.position = Vector3.Lerp(from.position, to.position, factor);
	}
}
