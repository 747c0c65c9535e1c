/*
 * Builds a regular polygon with a random number of sides, n, and leaves out corners[1] and both
 * edges meeting there, tinted green and hidden. Update stretches two lines from the missing
 * corner's neighbours to the player. GetScore measures the player's distance to the missing
 * corner, and ShowSolution reveals it. The method mirrors a fixed-size polygon layout, except that
 * only the first n lines and markers are placed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class NSidedShapeChallengeController : ChallengeController {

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
        foreach (SplineDef sd in miniFocus6.GetComponentsInChildren<SplineDef>()) {
            yield return sd;
        }
        foreach (SplineDef sd in miniFocus7.GetComponentsInChildren<SplineDef>()) {
            yield return sd;
        }
        foreach (SplineDef sd in miniFocus8.GetComponentsInChildren<SplineDef>()) {
            yield return sd;
        }
    }

    public GameObject ChallengeDescription;
    private Text txtRef;
    private string description = "N";

    public GameObject NSidedShape;
    public LineSpline lineShape1;
    public LineSpline lineShape2;
    public LineSpline lineShape3;
    public LineSpline lineShape4;
    public LineSpline lineShape5;
    public LineSpline lineShape6;
    public LineSpline lineShape7;
    public LineSpline lineShape8;
    public LineSpline lineShape9;
    public LineSpline lineShape10;

    public GameObject miniFocus1;
    public GameObject miniFocus2;
    public GameObject miniFocus3;
    public GameObject miniFocus4;
    public GameObject miniFocus5;
    public GameObject miniFocus6;
    public GameObject miniFocus7;
    public GameObject miniFocus8;

    public Vector3 oldPlayerPos;

    public override void SetUp() {
        NSidedShape.GetComponent<RenderTools>().RandomColorChildren();

        // The radius is drawn from [1.5, 2]. The integer overload of Random.Range excludes its
        // upper bound, so n is 5, 6 or 7.
        float radius = UnityEngine.Random.Range(1.5f, 2f);
        int n = UnityEngine.Random.Range(5, 8);

        // Only the first n entries of these arrays are positioned and hidden by the loops below.
        LineSpline[ ] lineShape = new LineSpline[ ] { lineShape1, lineShape2, lineShape3, lineShape4,
                                                         lineShape5, lineShape6, lineShape7, lineShape8 };

        GameObject[ ] miniFocus = new GameObject[ ] { miniFocus1, miniFocus2, miniFocus3, miniFocus4, 
                                                            miniFocus5, miniFocus6, miniFocus7, miniFocus8 };

        Vector3[ ] corners = new Vector3[n];
        for (int i = 0; i < n; i++) {
            // Corner i is at angle i·360°/n from the +y axis, with sin giving x and cos giving y,
            // so corners[0] is at the top; for n = 5 the corners are 72° apart.
            float a = (i / (float)n) * Mathf.PI * 2;
            corners[i] = new Vector3(radius * Mathf.Sin(a), radius * Mathf.Cos(a), 0);
        }
        for (int i = 0; i < n; i++) {
            // Wraps so that lineShape[0] closes the polygon from corners[n−1] to corners[0].
            int prevIndex = (i + n - 1) % n;
            lineShape[i].start = corners[prevIndex];
            lineShape[i].end = corners[i];
            miniFocus[i].transform.localPosition = corners[i];

            miniFocus[i].GetComponent<RenderTools>().DisableRenderers();
        }

        // lineShape2 spans corners[0]→corners[1] and lineShape3 spans corners[1]→corners[2].
        // Both are tinted and hidden together with miniFocus2 at corners[1].
        lineShape3.GetComponent<RenderTools>().GoGreen();
        lineShape3.GetComponent<RenderTools>().DisableRenderers();

        lineShape2.GetComponent<RenderTools>().GoGreen();
        lineShape2.GetComponent<RenderTools>().DisableRenderers();

        miniFocus2.GetComponent<RenderTools>().GoGreen();
        miniFocus2.GetComponent<RenderTools>().DisableRenderers();

        // The player lines start at the missing corner's two neighbours, corners[2] and
        // corners[0].
        lineShape9.start = corners[2];
        lineShape10.start = corners[0];

        txtRef = ChallengeDescription.GetComponent<Text>();
        txtRef.text = description;
    }

    public void Update() {
        // Meshes are rebuilt only when the player has moved; the position is stored afterwards for
        // the next comparison.
        if (oldPlayerPos != playerControl.transform.position) {

            lineShape9.end = lineShape9.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape9.GetComponent<SplineMesh>().RefreshMesh();

            lineShape10.end = lineShape10.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape10.GetComponent<SplineMesh>().RefreshMesh();
        }

        oldPlayerPos = playerControl.transform.position;
    }

    public override float GetScore() {
        // World distance to miniFocus2 at corners[1], times 10. For n = 6 and radius 2 that corner
        // is at about (1.73, 1.0) in local space.
        return (miniFocus2.transform.TransformPoint(Vector3.zero) - playerControl.transform.position).magnitude*10;
    }

    public override void ShowSolution() {
        // The hidden corner and its edges were already tinted in SetUp, so they only need to be
        // enabled here.
        lineShape3.BroadcastMessage("EnableRenderers");
        lineShape2.BroadcastMessage("EnableRenderers");
        miniFocus2.BroadcastMessage("EnableRenderers");
    }
}
