// Stand-in for NGUI's UIButtonMessage: a tap on the object sends the message functionName to target
// (default: the object itself), the way a prefab wires a button to a behaviour's method.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName);
	}
}
