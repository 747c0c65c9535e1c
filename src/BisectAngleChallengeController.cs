/*
 * Sets up a random angle of 30 to 60 degrees between two equal-length arms from a shared vertex,
 * hides a bisector line as the answer, and scores the player's line against it. SetUp places the
 * three markers and the lines; Update keeps lineShape4 stretched from the vertex to the player's
 * current position; GetScore compares that line's angle with the hidden bisector; ShowSolution
 * reveals the bisector.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BisectAngleChallengeController : ChallengeController
{
    public GameObject bisectAngleShape;
    public GameObject ChallengeDescription;
    Text txtRef;
    string description = "BISECT ANGLE";
    public GameObject miniFocus1;
    public GameObject miniFocus2;
    public GameObject miniFocus3;
    public LineSpline lineShape1;
    public LineSpline lineShape2;
    public LineSpline lineShape3;
    public LineSpline lineShape4;

    public Vector3 oldPlayerPos;

    public override IEnumerable<SplineDef> GetBoundedSplines()
    {
        foreach (SplineDef sd in miniFocus1.GetComponentsInChildren<SplineDef>())
        {
            yield return sd;
        }
        foreach (SplineDef sd in miniFocus2.GetComponentsInChildren<SplineDef>())
        {
            yield return sd;
        }
        foreach (SplineDef sd in miniFocus3.GetComponentsInChildren<SplineDef>())
        {
            yield return sd;
        }
    }

    public override void SetUp()
    {
        bisectAngleShape.GetComponent<RenderTools>().RandomColorChildren();
        Vector3 vec1 = Vector3.zero;
        Vector3 vec2 = Vector3.zero;
        bool angleInRange = false;
        // Both vectors are redrawn until the angle between them lies strictly between 30 and 60
        // degrees, so the loop runs at least once and may repeat any number of times.
        while (!angleInRange)
        {
            angleInRange = true;
            vec1 = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f);
            vec2 = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f);
            float angle = Vector3.Angle(vec1, vec2);
            if (angle <= 30f || angle >= 60f)
            {
                angleInRange = false;
            }
        }
        // Normalizing before summing matters: the sum of two unit vectors lies on their bisector,
        // while the sum of unequal vectors leans toward the longer one.
        vec1.Normalize();
        vec2.Normalize();
        // Both arms get the same length of 4 to 7 units, so focus2 and focus3 sit at equal
        // distance from the vertex at the origin.
        float distance = Random.Range(4.0f, 7f);
        Vector3 focus2Pos = vec1 * distance;
        Vector3 focus3Pos = vec2 * distance;
        miniFocus1.transform.localPosition = Vector3.zero;
        miniFocus2.transform.localPosition = focus2Pos;
        miniFocus3.transform.localPosition = focus3Pos;
        lineShape1.start = Vector3.zero;
        lineShape1.end = focus2Pos;
        lineShape2.start = Vector3.zero;
        lineShape2.end = focus3Pos;
        Vector3 midPoint = vec1 + vec2;
        lineShape3.start = Vector3.zero;
        // Scaling by 20 stretches the bisector well past the arms; for a 40 degree angle the sum
        // has length 2·cos 20° ≈ 1.88, so the line reaches about 37.6 units.
        lineShape3.end = midPoint * 20f;
        lineShape3.GetComponent<RenderTools>().GoGreen();
        lineShape3.GetComponent<RenderTools>().DisableRenderers();
        txtRef = ChallengeDescription.GetComponent<Text>();
        txtRef.text = description;
    }
    public override float GetScore()
    {
        float playerLineAngle = lineShape3.Angle();
        float lineAngle = lineShape4.Angle();
        // The degree difference is divided by Rad2Deg into radians, passed through
        // NormalizeAngleRadians, then converted back, so the absolute error is in degrees; times
        // 200, an error of 0.05 degrees scores 10.
        float angleDiff = Mathf.Abs(GameUtil.NormalizeAngleRadians((lineAngle - playerLineAngle) / Mathf.Rad2Deg) * Mathf.Rad2Deg);
        return angleDiff * 200;
        
    }
    public void Update()
    {
        if (oldPlayerPos != playerControl.transform.position)
        {
            // Only lineShape4 follows the player; it starts at the vertex and its end is the
            // player's position in the line's own local space, after which the mesh is rebuilt.
            lineShape4.start = Vector3.zero;
            lineShape4.end = lineShape4.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape4.GetComponent<SplineMesh>().RefreshMesh();
        }
    }

    public override void ShowSolution()
    {
        lineShape3.GetComponent<RenderTools>().EnableRenderers();
    }
}
