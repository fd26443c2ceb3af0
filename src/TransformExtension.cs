/*
 * SetEulerAnglesY replaces only the Y Euler angle and keeps X and Z as they are.
 */
using UnityEngine;

public static class TransformExtension {

	public static void SetEulerAnglesY (this Transform transform, float y) {
		Vector3 angles = transform.eulerAngles;
		transform.eulerAngles = new Vector3 (angles.x, y, angles.z);
	}
}
