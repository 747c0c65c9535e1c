/*
 * Builds a parallelogram from the origin and two random side vectors, showing three vertices and
 * two sides. The fourth vertex and the two sides meeting at it stay hidden. Update stretches a
 * line from each neighbour of that vertex to the player. GetScore measures the player's distance
 * to the fourth vertex, and ShowSolution tints green and reveals the hidden part.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class ParalellogramChallengeController : ChallengeController {
    public override IEnumerable<SplineDef> GetBoundedSplines() {
        foreach (SplineDef sd in miniFocus1.GetComponentsInChildren<SplineDef>()) {
            yield return sd;
        }
        foreach (SplineDef sd in miniFocus2.GetComponentsInChildren<SplineDef>()) {
            yield return sd;
        }
        foreach (SplineDef sd in miniFocus3.GetComponentsInChildren<SplineDef>()) {
            yield return sd;
        }
        foreach (SplineDef sd in miniFocus4.GetComponentsInChildren<SplineDef>()) {
            yield return sd;
        }
    }

    public GameObject ChallengeDescription;
    private Text txtRef;
    private string description = "PARALELLOGRAM";

    public GameObject paralellogramShape;
    public LineSpline lineShape1;
    public LineSpline lineShape2;
    public LineSpline lineShape3;
    public LineSpline lineShape4;
    public LineSpline lineShape5;
    public LineSpline lineShape6;

    public GameObject miniFocus1;
    public GameObject miniFocus2;
    public GameObject miniFocus3;
    public GameObject miniFocus4;

    public Vector3 oldPlayerPos;

    public override void SetUp() {
        paralellogramShape.GetComponent<RenderTools>().RandomColorChildren();

        // The two side lengths are drawn independently, each from [3, 5.5].
        float length1 = UnityEngine.Random.Range(3f, 5.5f);
        float length2 = UnityEngine.Random.Range(3f, 5.5f);

        Vector3 vector1 = Vector3.zero;
        Vector3 vector2 = Vector3.zero;
        bool done = false;
        // Directions are redrawn until their angle is strictly between 30° and 80°, so the shape
        // is never close to flat and never reaches a right angle.
        while (!done) {
            done = true;
            vector1 = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0);
            vector2 = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0);
            float angle = Vector3.Angle(vector1, vector2);
            if (angle <= 30 || angle >= 80) {
                done = false;
            }
        }

        vector1.Normalize();
        vector2.Normalize();

        // The vertices are the origin, linePoint1, linePoint2 and their sum, which completes the
        // parallelogram. For example, vector1 = (1, 0) with length1 = 4 and vector2 ≈ (0.5, 0.87)
        // with length2 = 3 give (4, 0), (1.5, 2.6) and a fourth vertex at (5.5, 2.6).
        Vector3 linePoint1 = vector1*length1;
        Vector3 linePoint2 = vector2*length2;
        Vector3 linePoint3 = linePoint1+linePoint2;

        miniFocus1.transform.localPosition = Vector3.zero;
        miniFocus2.transform.localPosition = linePoint1;
        miniFocus3.transform.localPosition = linePoint2;
        miniFocus4.transform.localPosition = linePoint3;

        lineShape1.start = Vector3.zero;
        lineShape1.end = linePoint1;
        lineShape2.start = Vector3.zero;
        lineShape2.end = linePoint2;
        lineShape3.start = linePoint1;
        lineShape3.end = linePoint3;
        lineShape4.start = linePoint2;
        lineShape4.end = linePoint3;

        // The fourth vertex and its two sides are hidden here and are tinted green only when
        // ShowSolution reveals them.
        lineShape3.BroadcastMessage("DisableRenderers");
        lineShape4.BroadcastMessage("DisableRenderers");
        miniFocus4.BroadcastMessage("DisableRenderers");

        // The player lines start at the two vertices adjacent to the hidden one.
        lineShape5.start = linePoint1;
        lineShape6.start = linePoint2;

        txtRef = ChallengeDescription.GetComponent<Text>();
        txtRef.text = description;
    }

    public void Update() {
        if (oldPlayerPos != playerControl.transform.position) {

            // The player's world position is converted into each line's local space before it
            // becomes the end point.
            lineShape5.end = lineShape5.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape5.GetComponent<SplineMesh>().RefreshMesh();

            lineShape6.end = lineShape6.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape6.GetComponent<SplineMesh>().RefreshMesh();
        }
    }

    public override float GetScore() {
        // World distance from the hidden fourth vertex to the player, times 10.
        return (miniFocus4.transform.TransformPoint(Vector3.zero) - playerControl.transform.position).magnitude*10;
    }

    public override void ShowSolution() {
        lineShape3.BroadcastMessage("GoGreen");
        lineShape4.BroadcastMessage("GoGreen");
        miniFocus4.BroadcastMessage("GoGreen");
        lineShape3.BroadcastMessage("EnableRenderers");
        lineShape4.BroadcastMessage("EnableRenderers");
        miniFocus4.BroadcastMessage("EnableRenderers");
    }
}
