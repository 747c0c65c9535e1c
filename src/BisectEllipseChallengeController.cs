/*
 * Builds a randomly sized and rotated ellipse with a hidden answer line through the local origin,
 * and scores how closely the player's line from the same start point matches that line's
 * direction. SetUp sizes the ellipse, places the markers and hides the focus markers and the
 * answer; Update drags lineShape1's end to the player; GetScore measures the angle between the two
 * lines; ShowSolution reveals the answer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BisectEllipseChallengeController : ChallengeController
{
    float randomRadius1;
    float randomRadius2;
    public GameObject ChallengeDescription;
    Text txtRef;
    string description = "BISECT ELLIPSE";
    public GameObject ellipseShape;
    public GameObject miniFocus1;
    public GameObject miniFocus2;
    public GameObject miniFocus3;
    public GameObject miniFocus4;
    public LineSpline lineShape1;
    public LineSpline lineShape2;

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
        foreach (SplineDef sd in miniFocus4.GetComponentsInChildren<SplineDef>())
        {
            yield return sd;
        }
    }

    public override void SetUp()
    {
        ellipseShape.GetComponent<RenderTools>().RandomColorChildren();
        EllipseSpline es = GetComponentInChildren<EllipseSpline>();
        randomRadius1 = Random.Range(3f, 3.7f);
        randomRadius2 = Random.Range(4f, 4.5f);
        es.radius1 = randomRadius1;
        es.radius2 = randomRadius2;
        miniFocus1.transform.localPosition = es.GetFocus1();
        miniFocus2.transform.localPosition = es.GetFocus2();
        Vector3 focus3pos = new Vector3(4f, Random.Range(-2f, 2f), 0f);
        miniFocus3.transform.localPosition = focus3pos;
        lineShape1.start = focus3pos;
        // Reflecting focus3 through the origin gives the far end of the answer, so the line from
        // focus3 to focus4 passes through the local origin; for example (4, 1.5, 0) pairs with
        // (-4, -1.5, 0).
        Vector3 focus4Pos = -focus3pos;
        miniFocus4.transform.localPosition = focus4Pos;
        lineShape2.start = focus3pos;
        lineShape2.end = focus4Pos;
        // The two ellipse foci serve only as position markers and stay hidden; the answer's end
        // marker and line are turned green and then hidden until ShowSolution.
        miniFocus1.BroadcastMessage("DisableRenderers");
        miniFocus2.BroadcastMessage("DisableRenderers");
        miniFocus4.BroadcastMessage("GoGreen");
        miniFocus4.BroadcastMessage("DisableRenderers");
        lineShape2.BroadcastMessage("GoGreen");
        lineShape2.BroadcastMessage("DisableRenderers");
        // The integer overload of Random.Range is used, so the rotation is a whole number of
        // degrees from 0 to 359.
        ellipseShape.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        txtRef = ChallengeDescription.GetComponent<Text>();
        txtRef.text = description;
    }

    public void Update()
    {
        if (oldPlayerPos != playerControl.transform.position)
        {
            lineShape1.end = lineShape1.transform.InverseTransformPoint(playerControl.transform.position);
            lineShape1.GetComponent<SplineMesh>().RefreshMesh();
        }
    }

    public override float GetScore()
    {
        return Vector3.Angle(lineShape2.end - lineShape2.start, lineShape1.end - lineShape1.start);
    }

    public override void ShowSolution()
    {
        miniFocus4.BroadcastMessage("EnableRenderers");
        lineShape2.BroadcastMessage("EnableRenderers");
    }
}
