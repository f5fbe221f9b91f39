/*
 * Flickers the view: for the duration the flicker camera and the normal camera take turns every
 * interval (seconds of game time), then the normal camera shows again and the host object goes.
 */
using System.Collections;
using UnityEngine;

public class CameraFlicker : MonoBehaviour
{
	Camera flicker_;
	Camera normal_;
	float interval_;
	float duration_;

	public static CameraFlicker Create(GameObject host, Camera flicker, Camera normal, float interval, float duration)
	{
		CameraFlicker cameraFlicker = host.AddComponent<CameraFlicker>();
		cameraFlicker.flicker_ = flicker;
		cameraFlicker.normal_ = normal;
		cameraFlicker.interval_ = interval;
		cameraFlicker.duration_ = duration;
		return cameraFlicker;
	}

	public void Execute()
	{
		StartCoroutine(Flicker());
	}

	IEnumerator Flicker()
	{
		float end = Time.time + duration_;
		bool isFlicker = true;
		while (Time.time < end)
		{
			flicker_.enabled = isFlicker;
			normal_.enabled = !isFlicker;
			isFlicker = !isFlicker;
			yield return new WaitForSeconds(interval_);
		}
		flicker_.enabled = false;
		normal_.enabled = true;
		Destroy(gameObject);
	}
}
