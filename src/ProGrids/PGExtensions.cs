/*
 * Small helpers for Transform arrays, vectors and cameras.
 */
using UnityEngine;

namespace ProGrids {
public static class PGExtensions {

	/// <summary>
	/// Linear scan that returns false for an empty array.
	/// </summary>
	public static bool Contains(this Transform[] t_arr, Transform t)
	{
		for(int i = 0; i < t_arr.Length; i++)
			if(t_arr[i] == t)
				return true;

		return false;
	}

	public static float Sum(this Vector3 v) {
		return v[0] + v[1] + v[2];
	}

	/// <summary>
	/// Viewport x and y within 0..1 put the point inside the view rectangle, and a non-negative z
	/// keeps points behind the camera out.
	/// </summary>
	public static bool InFrustum (this Camera cam, Vector3 point) {
		Vector3 screenPoint = cam.WorldToViewportPoint(point);

		if (screenPoint.x >= 0 && screenPoint.x <= 1 && screenPoint.y >= 0 && screenPoint.y <= 1 && screenPoint.z >= 0) {
			return true;
		}

		return false;
	}
}
}
