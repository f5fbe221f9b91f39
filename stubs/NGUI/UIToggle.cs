// Stand-in for NGUI's UIToggle: a check box. A tap flips it; its active sprite is shown while it is on.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public UIWidget activeSprite;
	public bool startsActive;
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

	/// <summary>Takes the starting state (NGUI calls it once; callers call it again after setting value).</summary>
	public void Start()
	{
		mStarted = true;
		Set(startsActive);
	}

	public void Set(bool state)
	{
		mIsActive = state;
		if (activeSprite != null)
			activeSprite.alpha = state ? 1f : 0f;
	}

	void OnClick()
	{
		value = !value;
	}
}
