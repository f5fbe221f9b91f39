/*
 * An item's icon: the item's sprite (named by its type id) on a background, and a count label.
 * Type 0 is an empty slot.
 */
using UnityEngine;

public class KnapsackIconView : MonoBehaviour
{
	public UISprite iconBg_;
	public UISprite icon_;
	public UILabel num_;

	public void Refresh(int type, bool hideNum)
	{
		Refresh(type, 0, hideNum);
	}

	/// <summary>Shows the item with the number num (a count, or a level) unless hideNum or num is 0.</summary>
	public void Refresh(int type, int num, bool hideNum)
	{
		icon_.spriteName = type != 0 ? type.ToString() : "";
		num_.gameObject.SetActive(!hideNum && num != 0);
		num_.text = num.ToString();
	}

	public void RefreshSize(int width, int height)
	{
		iconBg_.width = icon_.width = width;
		iconBg_.height = icon_.height = height;
	}

	public void SetDepth(int depth)
	{
		iconBg_.depth = depth;
		icon_.depth = depth + 1;
		num_.depth = depth + 2;
	}

	public void RefreshAtlas(int type, string atlas)
	{
		NGUIUtility.SetAtlas(atlas, icon_.transform, type.ToString());
	}
}
