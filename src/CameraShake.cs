/*
 * Shakes a camera: each frame the camera is put off its place at random by up to the intensity (in
 * thousandths of a unit), and the intensity falls by the decay; when it has run out the camera is back
 * in place and the host object goes.
 */
using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	GameObject cameraObj_;
	float decay_;
	float intensity_;

	public static CameraShake Create(GameObject host, GameObject cameraObj, float decay, float intensity)
	{
		CameraShake shake = host.AddComponent<CameraShake>();
		shake.cameraObj_ = cameraObj;
		shake.decay_ = decay;
		shake.intensity_ = intensity;
		return shake;
	}

	public void Execute()
	{
		StartCoroutine(Shake());
	}

	IEnumerator Shake()
	{
		Vector3 origin = cameraObj_.transform.localPosition;
		while (intensity_ > 0 && decay_ > 0)
		{
			float d = intensity_ / 1000;
			cameraObj_.transform.localPosition = origin + new Vector3(Random.Range(-d, d), Random.Range(-d, d), Random.Range(-d, d));
			intensity_ -= decay_;
			yield return null;
		}
		cameraObj_.transform.localPosition = origin;
		Destroy(gameObject);
	}
}
