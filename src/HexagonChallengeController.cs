/*
 * Builds a regular hexagon of random radius with one corner and its two edges missing, tinted
 * green and hidden. Update stretches two lines from that corner's neighbours to the player.
 * GetScore measures how far the player is from the missing corner, and ShowSolution reveals it.
 * Update changes the meshes only when the player has moved since the previous frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class HexagonChallengeController : ChallengeController {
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
    }

    public GameObject ChallengeDescription;
    private Text txtRef;
    private string description = "HEXAGON";

    public GameObject hexagonShape;
    public LineSpline lineShape1;
    public LineSpline lineShape2;
    public LineSpline lineShape3;
    public LineSpline lineShape4;
    public LineSpline lineShape5;
    public LineSpline lineShape6;
    public LineSpline lineShape7;
    public LineSpline lineShape8;

    public GameObject miniFocus1;
    public GameObject miniFocus2;
    public GameObject miniFocus3;
    public GameObject miniFocus4;
    public GameObject miniFocus5;
    public GameObject miniFocus6;

    public Vector3 oldPlayerPos;

    public override void SetUp() {
        hexagonShape.GetComponent<RenderTools>().RandomColorChildren();

        // The radius is the distance from the local origin to every corner, drawn from [2, 4].
        float radius = UnityEngine.Random.Range(2f, 4f);

        LineSpline[] lineShape = new LineSpline[ ] { lineShape1, lineShape2, lineShape3, lineShape4, lineShape5, lineShape6 };
        GameObject[] miniFocus = new GameObject[6] { miniFocus1, miniFocus2, miniFocus3, miniFocus4, miniFocus5, miniFocus6 };
        Vector3[] corners = new Vector3[6];
        for (int i = 0; i < 6; i++) {
            // Corner i is at angle i·60° from the +y axis, with sin giving x and cos giving y, so
            // corners[0] is (0, radius) and the order runs clockwise.
            float a = (i / 6f) * Mathf.PI * 2;
            corners[i] = new Vector3(radius * Mathf.Sin(a), radius * Mathf.Cos(a), 0);
        }
        for (int i = 0; i < 6; i++) {
            // Wraps to the previous corner, so lineShape[0] runs from corners[5] to corners[0] and
            // each lineShape[i] joins corners[i−1] to corners[i], closing the hexagon.
            int prevIndex = (i + 6 - 1) % 6;
            lineShape[i].start = corners[prevIndex];
            lineShape[i].end = corners[i];
            miniFocus[i].transform.localPosition = corners[i];

            // Every corner marker starts hidden; calling through GetComponent affects only that
            // object's own RenderTools.
            miniFocus[i].GetComponent<RenderTools>().DisableRenderers();
        }


        // The missing corner is corners[5] (miniFocus6). Its two edges, lineShape1
        // (corners[5]→corners[0]) and lineShape6 (corners[4]→corners[5]), are tinted and hidden
        // with it.
        lineShape1.GetComponent<RenderTools>().GoGreen();
        lineShape1.GetComponent<RenderTools>().DisableRenderers();

        lineShape6.GetComponent<RenderTools>().GoGreen();
        lineShape6.GetComponent<RenderTools>().DisableRenderers();

        miniFocus6.GetComponent<RenderTools>().GoGreen();
        miniFocus6.GetComponent<RenderTools>().DisableRenderers();

        // The player lines start at the missing corner's two neighbours, corners[4] and
        // corners[0].
        lineShape7.start = corners[4];
        lineShape8.start = corners[0];

        txtRef = ChallengeDescription.GetComponent<Text>();
        txtRef.text = description;
    }

    public void Update() {
        // Meshes are rebuilt only in frames where the player has moved; the position is stored
        // afterwards for the next frame's comparison.
        if (oldPlayerPos != playerControl.transform.position) {

            lineShape7.end = lineShape7.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape7.GetComponent<SplineMesh>().RefreshMesh();

            lineShape8.end = lineShape8.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape8.GetComponent<SplineMesh>().RefreshMesh();
        }

        oldPlayerPos = playerControl.transform.position;
    }

    public override float GetScore() {
        // World distance to the hidden corner, times 10. For radius 2 that corner sits at about
        // (−1.73, 1.0) in local space.
        return (miniFocus6.transform.TransformPoint(Vector3.zero) - playerControl.transform.position).magnitude*10;
    }

    public override void ShowSolution() {
        lineShape1.BroadcastMessage("EnableRenderers");
        lineShape6.BroadcastMessage("EnableRenderers");
        miniFocus6.BroadcastMessage("EnableRenderers");
    }
}
