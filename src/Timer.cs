/*
 * A repeating timer on an object: once started, it calls back after delay seconds and then every
 * interval seconds, with the seconds since it started, until the object goes.
 */
using System.Collections;
using SystemDelegate;
using UnityEngine;

public class Timer : MonoBehaviour
{
	FloatDelegate callback_;
	float delay_;
	float interval_;

	public static Timer Create(GameObject host, FloatDelegate callback, float delay, float interval)
	{
		Timer timer = host.AddComponent<Timer>();
		timer.callback_ = callback;
		timer.delay_ = delay;
		timer.interval_ = interval;
		return timer;
	}

	public void StartTimer()
	{
		StartCoroutine(Run());
	}

	IEnumerator Run()
	{
		float time = delay_;
		yield return new WaitForSeconds(delay_);
		while (true)
		{
			callback_(time);
			time += interval_;
			yield return new WaitForSeconds(interval_);
		}
	}

	/// <summary>"hh:mm:ss" of a count of seconds; with omitZeroHour "mm:ss" while under an hour.</summary>
	public static string GetFormatTime(long seconds, bool omitZeroHour)
	{
		string ms = string.Format("{0:00}:{1:00}", seconds / 60 % 60, seconds % 60);
		return omitZeroHour && seconds < 3600 ? ms : string.Format("{0:00}:", seconds / 3600) + ms;
	}
}
