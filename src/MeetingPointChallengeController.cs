/*
 * Builds a meeting-point puzzle from two visible segments lying on rays from the local origin in
 * two random directions. The hidden answer is the origin, where the rays extended backwards meet,
 * together with the two hidden lines leading to it. Update stretches a line from the inner end of
 * each segment to the player. GetScore measures the player's distance to the origin marker, and
 * ShowSolution reveals the hidden lines and marker.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class MeetingPointChallengeController : ChallengeController {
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
        foreach (SplineDef sd in miniFocus5.GetComponentsInChildren<SplineDef>()) {
            yield return sd;
        }
    }

    public GameObject ChallengeDescription;
    private Text txtRef;
    private string description = "MEETING POINT";

    public GameObject meetingPointShape;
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
    public GameObject miniFocus5;

    public Vector3 oldPlayerPos;

    public override void SetUp() {
        meetingPointShape.GetComponent<RenderTools>().RandomColorChildren();

        Vector3 vector1 = Vector3.zero;
        Vector3 vector2 = Vector3.zero;
        bool done = false;
        // Rejection sampling: both directions are redrawn until the angle between them is strictly
        // between 30° and 65°, so the rays are neither close to parallel nor wider than 65°.
        while (!done) {
            done = true;
            vector1 = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0);
            vector2 = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0);
            float angle = Vector3.Angle(vector1, vector2);
            if (angle <= 30 || angle >= 65) {
                done = false;
            }
        }
        // Normalizing only after the angle test is enough, since scaling a vector does not change
        // angles.
        vector1.Normalize();
        vector2.Normalize();

        float length1 = UnityEngine.Random.Range(2.5f, 4.5f);
        // Both foci use the same length. With length1 = 3 and vector1 = (1, 0), focus1pos is (3,
        // 0) and point1 is (6, 0).
        Vector3 focus1pos = vector1*length1;
        Vector3 focus2pos = vector2*length1;

        Vector3 point1 = focus1pos*2;
        Vector3 point2 = focus2pos*2;

        miniFocus1.transform.localPosition = focus1pos;
        miniFocus2.transform.localPosition = focus2pos;

        miniFocus3.transform.localPosition = point1;
        miniFocus4.transform.localPosition = point2;

        // The answer marker sits at the origin and is tinted green and hidden until ShowSolution.
        miniFocus5.transform.localPosition = Vector3.zero;
        miniFocus5.BroadcastMessage("GoGreen");
        miniFocus5.BroadcastMessage("DisableRenderers");

        // lineShape1 and lineShape2 are the hidden continuations from the origin out to each
        // focus.
        lineShape1.start = Vector3.zero;
        lineShape1.end = focus1pos;
        lineShape2.start = Vector3.zero;
        lineShape2.end = focus2pos;

        lineShape1.BroadcastMessage("GoGreen");
        lineShape2.BroadcastMessage("GoGreen");
        lineShape1.BroadcastMessage("DisableRenderers");
        lineShape2.BroadcastMessage("DisableRenderers");

        // The visible segments run from each focus outward to twice its distance, showing the
        // direction the player must extend back.
        lineShape3.start = focus1pos;
        lineShape3.end = point1;
        lineShape4.start = focus2pos;
        lineShape4.end = point2;

        lineShape5.start = focus1pos;
        lineShape6.start = focus2pos;

        txtRef = ChallengeDescription.GetComponent<Text>();
        txtRef.text = description;
    }

    public void Update() {
        if (oldPlayerPos != playerControl.transform.position) {

            lineShape5.end = lineShape5.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape5.GetComponent<SplineMesh>().RefreshMesh();

            lineShape6.end = lineShape6.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape6.GetComponent<SplineMesh>().RefreshMesh();
        }
    }

    public override float GetScore() {
        // World distance from the origin marker to the player, times 10.
        return (miniFocus5.transform.TransformPoint(Vector3.zero) - playerControl.transform.position).magnitude*10;
    }

    public override void ShowSolution() {
        lineShape1.BroadcastMessage("EnableRenderers");
        lineShape2.BroadcastMessage("EnableRenderers");
        miniFocus5.BroadcastMessage("EnableRenderers");
    }
}
