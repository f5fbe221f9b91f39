/*
 * A swim route of the fishing scene (set in the scene's inspector): its points across the water, in
 * the plane y = 0; GetPath lowers them to the given depth below the surface.
 */
using UnityEngine;

[System.Serializable]
public class FishPathParam
{
	public Vector3[] points;

	public Vector3[] GetPath(float depth)
	{
		Vector3[] path = new Vector3[points.Length];
		for (int i = 0; i < points.Length; i++)
			path[i] = new Vector3(points[i].x, -depth, points[i].z);
		return path;
	}
}
