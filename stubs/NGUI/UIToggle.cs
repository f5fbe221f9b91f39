// Stand-in for NGUI's UIToggle: a check box. A tap flips it; its active sprite is shown while it is on.
// Toggles of one group (not 0) among siblings are tabs: turning one on turns the others off, and a tap
// leaves an active one on.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public UIWidget activeSprite;
	public bool startsActive;
	public int group;
	bool mIsActive;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (mStarted)
				Set(value);
			else
				startsActive = value;
		}
	}

	/// <summary>Takes the starting state (once: NGUI's own call after a caller's does nothing).</summary>
	public void Start()
	{
		if (mStarted)
			return;
		mStarted = true;
		Set(startsActive);
	}

	public void Set(bool state)
	{
		if (state && group != 0 && transform.parent != null)
			foreach (Transform sibling in transform.parent)
			{
				UIToggle other = sibling.GetComponent<UIToggle>();
				if (other != null && other != this && other.group == group)
					other.Set(false);
			}
		mIsActive = state;
		if (activeSprite != null)
			activeSprite.alpha = state ? 1f : 0f;
	}

	void OnClick()
	{
		if (group == 0 || !value)
			value = !value;
	}
}
