/*
 * Builds a parallel-lines puzzle: a long line runs through the origin, and the player draws from a
 * fixed start point beside it. GetScore rates only the direction of the player's line, as its
 * angle to the given line. ShowSolution reveals the hidden parallel line through the start point.
 * winDirection is set in SetUp and read by GetScore, so SetUp must run first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class ParallelLinesChallengeController : ChallengeController {
    public override IEnumerable<SplineDef> GetBoundedSplines() {
        foreach (SplineDef sd in miniFocus1.GetComponentsInChildren<SplineDef>()) {
            yield return sd;
        }
    }

    private Vector3 winDirection;

    public GameObject ChallengeDescription;
    private Text txtRef;
    private string description = "PARALLEL";

    public GameObject parallelLinesShape;
    public LineSpline lineShape1;
    public LineSpline lineShape2;
    public LineSpline lineShape3;

    public GameObject miniFocus1;

    public Vector3 oldPlayerPos;

    public override void SetUp() {
        parallelLinesShape.GetComponent<RenderTools>().RandomColorChildren();

        // x is drawn from a wider range than y, so the given line tends toward horizontal; vector2
        // is the opposite unit direction.
        Vector3 vector1 = new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-1f, 1f), 0).normalized;
        Vector3 vector2 = new Vector3(-vector1.x, -vector1.y, 0).normalized;

        float length1 = UnityEngine.Random.Range(1.5f, 2f);

        float distance = 40f;
        // lineShape1 passes through the origin, running from 40·vector1 to 40·vector2.
        Vector3 linePoint1 = vector1*distance;
        Vector3 linePoint2 = vector2*distance;

        lineShape1.start = linePoint1;
        lineShape1.end = linePoint2;

        // (vector2 − vector1) normalized equals vector2, the line's direction. Rotating it 90°
        // clockwise gives a unit normal to the line.
        winDirection = (vector2-vector1).normalized;
        Vector3 direction = new Vector3(winDirection.y, -winDirection.x);

        // linePoint3 is vector1 shifted length1 along the normal, so it lies on the hidden
        // parallel lineShape3, which joins the shifted far ends.
        Vector3 linePoint3 = vector1 + direction*length1;

        Vector3 linePoint5 = linePoint1 + direction*length1;
        Vector3 linePoint6 = linePoint2 + direction*length1;

        lineShape3.start = linePoint5;
        lineShape3.end = linePoint6;

        lineShape2.start = linePoint3;
        miniFocus1.transform.localPosition = linePoint3;

        lineShape3.BroadcastMessage("DisableRenderers");

        txtRef = ChallengeDescription.GetComponent<Text>();
        txtRef.text = description;
    }

    public void Update() {
        if (oldPlayerPos != playerControl.transform.position) {

            lineShape2.end = lineShape2.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape2.GetComponent<SplineMesh>().RefreshMesh();

        }
    }

    public override float GetScore() {
        Vector3 linePoint1 = lineShape2.start;

        Vector3 direction1 = linePoint1 - lineShape2.transform.InverseTransformPoint(playerControl.transform.position);
        Vector3 direction2 = lineShape2.transform.InverseTransformPoint(playerControl.transform.position) - linePoint1;

        float score1 = Vector3.Angle(winDirection, direction1);
        float score2 = Vector3.Angle(winDirection, direction2);

        if (score1 < score2) {
            return score1;
        } else {
            return score2;
        }
    }

    public override void ShowSolution() {
        // The hidden parallel is tinted green only when it is revealed.
        lineShape3.BroadcastMessage("GoGreen");
        lineShape3.BroadcastMessage("EnableRenderers");
    }
}
