using UnityEngine;

public class EllipseSpline : SplineDef {

	// radius1 along x, radius2 along y
	public float radius1 = 1f;
	public float radius2 = 1f;

	public override Vector3 SplineFunc(float u) {
		float angle = u * Mathf.PI * 2;
		return new Vector3(radius1 * Mathf.Cos(angle), radius2 * Mathf.Sin(angle), 0);
	}

	// The foci lie on the longer axis, sqrt(|radius2² - radius1²|) from the centre, in local
	// coordinates.
	public Vector3 GetFocus1() {
		float distance = Mathf.Sqrt(Mathf.Abs(radius2 * radius2 - radius1 * radius1));
		if (radius1 >= radius2) {
			return new Vector3(distance, 0, 0);
		}
		return new Vector3(0, distance, 0);
	}

	public Vector3 GetFocus2() {
		return -GetFocus1();
	}

	// distance from the second focus to a point, both in world space
	public float DistanceToF2(Vector3 worldPos) {
		return (transform.TransformPoint(GetFocus2()) - worldPos).magnitude;
	}
}
