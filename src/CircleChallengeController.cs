using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CircleChallengeController : ChallengeController {

	// how big our random circle will be
	private float randomRadius = 0f;
	public GameObject ChallengeDescription;
	private Text txtRef;

	public GameObject circleShape;
	public GameObject miniFocus;
	private string description = "CENTER";

	public CircleSpline circleSpline {get{return circleShape.GetComponent<CircleSpline>();}}

	/// <summary>
	/// Only splines under miniFocus, the centre marker, must fit in the play area. The circle's
	/// outline is not bounds-checked.
	/// </summary>
	public override IEnumerable<SplineDef> GetBoundedSplines (){
		foreach(SplineDef sd in miniFocus.GetComponentsInChildren<SplineDef>()){
			yield return sd;
		}
	}

	// makes a random circle inside this object for player to circlefy!
	public override void SetUp () {

		// color the mesh
		circleShape.GetComponent<RenderTools>().RandomColorChildren();

		float randomRange = 2f;
		// Up to ±2 on each axis here. JiggleChallenge later adds up to ±1 more.
		transform.localPosition = new Vector3(
			Random.Range(-randomRange,randomRange),Random.Range(-randomRange,randomRange), 0f
		);

		CircleSpline mySpline = GetComponentInChildren<CircleSpline>();
		randomRadius = Random.Range(5f,6f);
		mySpline.radius = randomRadius;

		// set question text
		txtRef = ChallengeDescription.GetComponent<Text>();
		txtRef.text = description;
	}

	// distance from circle to origin of spin
	public override float GetScore () {
		// Lower is closer. For example, 0.35 units away scores 3.5.
		return circleSpline.DistanceToOrigin(playerControl.transform.position) * 10f;
	}

	// make visible the solution object (location of center)
	public override void ShowSolution () {
		miniFocus.BroadcastMessage("GoGreen");
		miniFocus.BroadcastMessage("EnableRenderers");
	}
}
