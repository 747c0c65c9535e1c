/*
 * Builds an equilateral-triangle puzzle with a random side length and a visible base along the x
 * axis. Both possible apexes, one above and one below, are placed with their connecting lines
 * tinted green and hidden. Update stretches two lines from the base ends to the player's position,
 * so the player drags out a candidate apex. GetScore and ShowSolution both act on whichever apex
 * is nearer the player, so either orientation counts. SetUp must run before Update, since it fixes
 * where the two player lines start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class EquilateralChallengeController : ChallengeController {
    /// <summary>
    /// Lazily yields the SplineDef components under both apex markers, the upper marker's first and
    /// then the lower's.
    /// </summary>
    public override IEnumerable<SplineDef> GetBoundedSplines() {
        foreach (SplineDef sd in miniFocus1.GetComponentsInChildren<SplineDef>()) {
            yield return sd;
        }
        foreach (SplineDef sd in miniFocus2.GetComponentsInChildren<SplineDef>()) {
            yield return sd;
        }
    }

    public GameObject shapePrefab;

    public GameObject ChallengeDescription;
    private Text txtRef;
    private string description = "EQUILATERAL";

    public GameObject equilateralTriangleShape;
    public LineSpline lineShape1;
    public LineSpline lineShape2;
    public LineSpline lineShape3;
    public LineSpline lineShape4;
    public LineSpline lineShape5;
    public LineSpline lineShape6;
    public LineSpline lineShape7;

    public GameObject miniFocus1;
    public GameObject miniFocus2;

    public Vector3 oldPlayerPos;

    public override void SetUp() {
        equilateralTriangleShape.GetComponent<RenderTools>().RandomColorChildren();

        float length = UnityEngine.Random.Range(2.5f, 5.5f);

        Vector3 axb = new Vector3(length/2, 0, 0);
        Vector3 axa = new Vector3(-length/2, 0, 0);

        // Apex height by Pythagoras is sqrt(L² − (L/2)²) = L·√3/2; for L = 4 this is sqrt(16 − 4)
        // ≈ 3.46, putting the apexes at (0, ±3.46).
        float height = length*length - (length*0.5f)*(length*0.5f);
        height = Mathf.Sqrt(height);

        Vector3 axc = new Vector3(0, height, 0);
        Vector3 axd = new Vector3(0, -height, 0);

        lineShape1.start = axb;
        lineShape1.end = axa;

        lineShape2.start = axb;
        lineShape2.end = axc;

        lineShape3.start = axa;
        lineShape3.end = axc;

        lineShape6.start = axb;
        lineShape6.end = axd;

        lineShape7.start = axa;
        lineShape7.end = axd;

        miniFocus1.transform.localPosition = axc;
        miniFocus2.transform.localPosition = axd;

        // Both candidate triangles are tinted green and then hidden. BroadcastMessage reaches
        // every component on the object and its children, so child renderers are covered too.
        lineShape2.BroadcastMessage("GoGreen");
        lineShape3.BroadcastMessage("GoGreen");
        lineShape6.BroadcastMessage("GoGreen");
        lineShape7.BroadcastMessage("GoGreen");
        miniFocus1.BroadcastMessage("GoGreen");
        miniFocus2.BroadcastMessage("GoGreen");

        lineShape2.BroadcastMessage("DisableRenderers");
        lineShape3.BroadcastMessage("DisableRenderers");
        lineShape6.BroadcastMessage("DisableRenderers");
        lineShape7.BroadcastMessage("DisableRenderers");
        miniFocus1.BroadcastMessage("DisableRenderers");
        miniFocus2.BroadcastMessage("DisableRenderers");

        // lineShape4 and lineShape5 are anchored at the base ends; their end points are set only
        // in Update.
        lineShape4.start = axb;
        lineShape5.start = axa;

        txtRef = ChallengeDescription.GetComponent<Text>();
        txtRef.text = description;
    }

    public void Update() {
        if (oldPlayerPos != playerControl.transform.position) {

            // The player's world position is converted into each line's local space, the space its
            // start point was given in.
            lineShape4.end = lineShape4.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape5.end = lineShape5.transform.InverseTransformPoint(playerControl.transform.position);

            lineShape4.GetComponent<SplineMesh>().RefreshMesh();
            lineShape5.GetComponent<SplineMesh>().RefreshMesh();
        }
    }

    public override float GetScore() {
        // Each apex's distance in world units is scaled by 10 and the smaller is returned, so a
        // player 0.2 units from either apex scores 2.
        float scoreAbove = (miniFocus1.transform.TransformPoint(Vector3.zero) - playerControl.transform.position).magnitude*10;
        float scoreBelow = (miniFocus2.transform.TransformPoint(Vector3.zero) - playerControl.transform.position).magnitude*10;
        if (scoreAbove < scoreBelow) {
            return scoreAbove;
        } else {
            return scoreBelow;
        }
    }

    public override void ShowSolution() {
        float scoreAbove = (miniFocus1.transform.TransformPoint(Vector3.zero) - playerControl.transform.position).magnitude;
        float scoreBelow = (miniFocus2.transform.TransformPoint(Vector3.zero) - playerControl.transform.position).magnitude;

        // Reveals only the triangle whose apex is nearer the player, using the same distances as
        // GetScore without the factor of 10.
        if (scoreAbove < scoreBelow) {
            miniFocus1.BroadcastMessage("EnableRenderers");
            lineShape2.BroadcastMessage("EnableRenderers");
            lineShape3.BroadcastMessage("EnableRenderers");
        } else {
            lineShape6.BroadcastMessage("EnableRenderers");
            lineShape7.BroadcastMessage("EnableRenderers");
            miniFocus2.BroadcastMessage("EnableRenderers");
        }
    }
}
