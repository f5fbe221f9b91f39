/*
 * A cubic Bezier curve from p0 to p3 with the control points c1 and c2 (a curved bullet's path).
 */
using UnityEngine;

public class Bezier
{
	Vector3 p0_, c1_, c2_, p3_;

	public Bezier(Vector3 p0, Vector3 c1, Vector3 c2, Vector3 p3)
	{
		p0_ = p0;
		c1_ = c1;
		c2_ = c2;
		p3_ = p3;
	}

	/// <summary>The point at t (0 start, 1 end); with isClamp a t past either end gives that end.</summary>
	public Vector3 GetPointAtTime(float t, bool isClamp)
	{
		if (isClamp)
			t = Mathf.Clamp01(t);
		float u = 1 - t;
		return p0_ * (u * u * u) + c1_ * (3 * u * u * t) + c2_ * (3 * u * t * t) + p3_ * (t * t * t);
	}
}
