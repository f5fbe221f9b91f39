// Stand-in for NGUI's UIInput: the text the player has typed. A tap selects the input; while it is selected,
// each digit key pressed (Alpha0…Alpha9) is typed at the end, and its label shows the text.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput selection;
	public UILabel label;
	public string value = "";

	void OnClick()
	{
		selection = this;
	}

	void Update()
	{
		if (selection != this)
			return;
		for (KeyCode key = KeyCode.Alpha0; key <= KeyCode.Alpha9; key++)
			if (Input.GetKeyDown(key))
				value += (char)('0' + (key - KeyCode.Alpha0));
		if (label != null)
			label.text = value;
	}
}
