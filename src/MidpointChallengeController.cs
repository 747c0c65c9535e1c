/*
 * Builds a midpoint puzzle from two long lines whose inner ends are the endpoints of a hidden
 * segment. The segment's middle, always at the local origin, is the answer. Update stretches a
 * line from each endpoint to the player. GetScore measures the player's distance to that middle,
 * and ShowSolution reveals the segment and its marker.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class MidpointChallengeController : ChallengeController {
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
    }

    public GameObject ChallengeDescription;
    public Text console;
    private Text txtRef;
    private string description = "MIDPOINT";

    public GameObject MidpointShape;
    public LineSpline lineShape1;
    public LineSpline lineShape2;
    public LineSpline lineShape3;
    public LineSpline lineShape4;
    public LineSpline lineShape5;

    public GameObject miniFocus1;
    public GameObject miniFocus2;
    public GameObject miniFocus3;

    public Vector3 oldPlayerPos;

    public override void SetUp() {
        MidpointShape.GetComponent<RenderTools>().RandomColorChildren();

        // The first endpoint has x in [3, 4] and y in [−3, 3], and the second is its exact
        // negation, so their midpoint is always the origin. For example, (3.5, 1, 0) and (−3.5,
        // −1, 0) meet halfway at (0, 0).
        Vector3 middle1Back = new Vector3(UnityEngine.Random.Range(3f, 4f), UnityEngine.Random.Range(-3f, 3f), 0);
        Vector3 middle1 = new Vector3(40, 0, 0);

        Vector3 middle2Back = -middle1Back;
        Vector3 middle2 = new Vector3(-40, 0, 0);

        // lineShape1 and lineShape2 run from each endpoint far out to (40, 0) and (−40, 0).
        lineShape1.start = middle1Back;
        lineShape1.end = middle1;
        lineShape2.start = middle2Back;
        lineShape2.end = middle2;

        lineShape3.start = middle1Back;
        lineShape4.start = middle2Back;
        // lineShape5 is the hidden segment between the two endpoints.
        lineShape5.start = middle1Back;
        lineShape5.end = middle2Back;

        lineShape5.BroadcastMessage("GoGreen");
        lineShape5.BroadcastMessage("DisableRenderers");

        miniFocus1.transform.localPosition = middle1Back;
        miniFocus2.transform.localPosition = middle2Back;
        miniFocus3.transform.localPosition = Vector3.zero;
        miniFocus3.BroadcastMessage("GoGreen");
        miniFocus3.BroadcastMessage("DisableRenderers");

        txtRef = ChallengeDescription.GetComponent<Text>();
        txtRef.text = description;
    }

    public void Update() {

        // Meshes are rebuilt only when the player has moved; the stored position is updated after
        // the check.
        if (oldPlayerPos != playerControl.transform.position) {

            lineShape3.end = lineShape3.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape3.GetComponent<SplineMesh>().RefreshMesh();

            lineShape4.end = lineShape4.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape4.GetComponent<SplineMesh>().RefreshMesh();

        }

        oldPlayerPos = playerControl.transform.position;
    }

    public override float GetScore() {
        // World distance from the midpoint marker at the origin to the player, times 10.
        return (miniFocus3.transform.TransformPoint(Vector3.zero) - playerControl.transform.position).magnitude*10;
    }

    public override void ShowSolution() {
        lineShape5.BroadcastMessage("EnableRenderers");
        miniFocus3.BroadcastMessage("EnableRenderers");
    }
}
