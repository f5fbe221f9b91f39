// Stand-in for the HOTween tween library (Holoville.HOTween): HOTween.To tweens fields or properties
// (Vector3 or float) of any object to their end values over a duration of game time on the frame loop,
// then calls OnComplete. A tween of a destroyed engine object stops. Easing is linear.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType
	{
	}

	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}

	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string propName, object endVal)
		{
			props.Add(new KeyValuePair<string, object>(propName, endVal));
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback callback)
		{
			onComplete = callback;
			return this;
		}
	}

	public class Tweener
	{
		/// <summary>A tween plays from the start: nothing to do.</summary>
		public void Play()
		{
		}
	}

	public static class HOTween
	{
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			var tweener = new Tweener();
			var setters = new List<Action<float>>();
			foreach (var p in parms.props)
				setters.Add(Setter(target, p.Key, p.Value));
			float elapsed = 0f;
			FrameLoop.AddTicker(() =>
			{
				if (target is UnityEngine.Object o && o == null)
					return false;
				elapsed += Time.deltaTime;
				float t = duration > 0f ? Mathf.Min(1f, elapsed / duration) : 1f;
				foreach (Action<float> set in setters)
					set(t);
				if (t < 1f)
					return true;
				if (parms.onComplete != null)
					parms.onComplete();
				return false;
			});
			return tweener;
		}

		static Action<float> Setter(object target, string name, object end)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			FieldInfo f = target.GetType().GetField(name, flags);
			PropertyInfo p = f == null ? target.GetType().GetProperty(name, flags) : null;
			Func<object> get = f != null ? (Func<object>)(() => f.GetValue(target)) : () => p.GetValue(target);
			Action<object> set = f != null ? (Action<object>)(v => f.SetValue(target, v)) : v => p.SetValue(target, v);
			object start = get();
			if (start is Vector3 from)
				return t => set(Vector3.Lerp(from, (Vector3)end, t));
			float a = Convert.ToSingle(start), b = Convert.ToSingle(end);
			return t => set(Mathf.Lerp(a, b, t));
		}
	}
}
