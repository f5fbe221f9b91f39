/*
 * The root of a UI panel. Its "NextFrame" event calls each listener with the panel one frame after
 * it was added; End closes the panel (it is destroyed at the end of the frame).
 */
using System.Collections;
using SystemDelegate;
using UnityEngine;

public class UIComponent : MonoBehaviour
{
	public const string NEXT_FRAME = "NextFrame";

	/// <summary>key names the listener's owner.</summary>
	public void AddEventListener(string eventName, GoDelegate callback, string key)
	{
		if (eventName == NEXT_FRAME)
			StartCoroutine(CallNextFrame(callback));
	}

	IEnumerator CallNextFrame(GoDelegate callback)
	{
		yield return null;
		callback(gameObject);
	}

	public void End()
	{
		Destroy(gameObject);
	}
}
