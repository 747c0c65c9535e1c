using UnityEngine;

public class CircleSpline : SplineDef {

	public float radius = 1f;

	// circle round the local origin
	public override Vector3 SplineFunc(float u) {
		float angle = u * Mathf.PI * 2;
		return new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * radius;
	}

	// distance from the circle's centre to a point, both in world space
	public float DistanceToOrigin(Vector3 worldPos) {
		return (transform.position - worldPos).magnitude;
	}
}
