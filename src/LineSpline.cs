using UnityEngine;

public class LineSpline : SplineDef {

	public Vector3 start;
	public Vector3 end;

	public override Vector3 SplineFunc(float u) {
		return start + (end - start) * u;
	}

	// direction from start to end in degrees, from -180 up to 180
	public float Angle() {
		Vector3 direction = end - start;
		return GameUtil.NormalizeAngleRadians(Mathf.Atan2(direction.y, direction.x)) * Mathf.Rad2Deg;
	}
}
