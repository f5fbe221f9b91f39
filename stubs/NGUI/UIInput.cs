// Stand-in for NGUI's UIInput: the text the player has typed.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}
