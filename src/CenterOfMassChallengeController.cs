/*
 * Places three random triangle vertices, hides a marker at their centroid, and scores the player
 * by world distance from it. SetUp picks the vertices and the centroid; GetScore measures the
 * distance; ShowSolution reveals the marker.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CenterOfMassChallengeController : ChallengeController
{
    public GameObject ChallengeDescription;
    Text txtRef;
    string description = "CENTER OF MASS";
    public GameObject CenterOfMassShape;
    public GameObject miniFocus1;
    public GameObject miniFocus2;
    public GameObject miniFocus3;
    public GameObject miniFocus4;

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
        foreach (SplineDef sd in miniFocus4.GetComponentsInChildren<SplineDef>())
        {
            yield return sd;
        }
    }

    public override void SetUp()
    {
        CenterOfMassShape.GetComponent<RenderTools>().RandomColorChildren();
        Vector3 vec1 = new Vector3(Random.Range(2f, 4f), Random.Range(2f, 4f), 0f);
        Vector3 vec2 = new Vector3(Random.Range(-2f, -4f), Random.Range(2f, 4f), 0f);
        Vector3 vec3 = new Vector3(Random.Range(-2f, 2f), Random.Range(-2.5f, -3f), 0f);

        miniFocus1.transform.localPosition = vec1;
        miniFocus2.transform.localPosition = vec2;
        miniFocus3.transform.localPosition = vec3;
        // The centroid is the mean of the three vertices; for example (3,3), (-3,3) and (0,-3)
        // give (0,1).
        float midPointX = (vec1.x + vec2.x + vec3.x) / 3;
        float midPointY = (vec1.y + vec2.y + vec3.y) / 3;
        miniFocus4.transform.localPosition = new Vector3(midPointX, midPointY, 0f);
        miniFocus4.BroadcastMessage("GoGreen");
        miniFocus4.BroadcastMessage("DisableRenderers");

        txtRef = ChallengeDescription.GetComponent<Text>();
        txtRef.text = description;
    }

    public override float GetScore()
    {
        // TransformPoint(Vector3.zero) gives the marker's world position so it can be compared
        // with the player's world position; a gap of 0.5 units scores 5.
        float distance = (miniFocus4.transform.TransformPoint(Vector3.zero) - playerControl.transform.position).magnitude;
        return distance * 10;
    }

    public override void ShowSolution()
    {
        miniFocus4.BroadcastMessage("EnableRenderers");
    }
}
