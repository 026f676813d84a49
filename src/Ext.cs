/*
 * Sets a transform to its parent's origin, unrotated, at unit scale.
 */
using UnityEngine;

public static class Ext {

	public static void ResetLocalTransforms(this Transform t)
	{
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
	}
}
