using UnityEngine;

/// <summary>
/// A curve in the object's local coordinates, drawn by SplineMesh and kept in the play area by
/// ChallengeController.
/// </summary>
public abstract class SplineDef : MonoBehaviour {

	// u runs from 0 to 1 along the curve; callers go a little past 1, where the same formula
	// still holds.
	public abstract Vector3 SplineFunc(float u);
}
