// Stand-in for NGUI's UISlider: its value (0..1) and the widget that shows it.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public UIWidget foregroundWidget;
	public float value;
}
