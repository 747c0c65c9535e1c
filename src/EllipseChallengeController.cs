using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class EllipseChallengeController : ChallengeController {

	// how big our random ellipse will be
	private float randomRadius1 = 0f;
	private float randomRadius2 = 0f;
	public GameObject ChallengeDescription;
	private Text txtRef;

	public GameObject ellipseShape;
	public GameObject miniFocus1;
	public GameObject miniFocus2;
	private string description = "SECOND FOCUS";

	public EllipseSpline ellipseSpline {get{return ellipseShape.GetComponent<EllipseSpline>();}}

	/// <summary>
	/// Both foci markers must fit, including the hidden second focus.
	/// </summary>
	public override IEnumerable<SplineDef> GetBoundedSplines (){
		foreach(SplineDef sd in miniFocus1.GetComponentsInChildren<SplineDef>()){
			yield return sd;
		}
		foreach(SplineDef sd in miniFocus2.GetComponentsInChildren<SplineDef>()){
			yield return sd;
		}
	}

	// makes a random ellipse inside this object for player to solve
	public override void SetUp () {

		// color the mesh
		ellipseShape.GetComponent<RenderTools>().RandomColorChildren();

		EllipseSpline mySpline = GetComponentInChildren<EllipseSpline>();
		randomRadius1 = Random.Range(4.5f,5.7f);
		// The ranges don't overlap, so radius2 always exceeds radius1 and the ellipse is never a
		// circle.
		randomRadius2 = Random.Range(5.8f,7f);

		mySpline.radius1 = randomRadius1;
		mySpline.radius2 = randomRadius2;

		// place focus 1
		miniFocus1.transform.localPosition = mySpline.GetFocus1();

		// place focus 2
		miniFocus2.transform.localPosition = mySpline.GetFocus2();

		// random orientation of the ellipse
		ellipseShape.transform.eulerAngles = new Vector3(0,0,Random.Range(0,360));

		// hide the solution
		miniFocus2.BroadcastMessage("DisableRenderers");


		// set question text
		txtRef = ChallengeDescription.GetComponent<Text>();
		txtRef.text = description;
	}

	// distance from player to second focus
	public override float GetScore () {
		// Lower is closer. For example, 0.5 units from the second focus scores 5.
		return ellipseSpline.DistanceToF2(playerControl.transform.position) * 10f;
	}

	// make visible the solution object (focus 2)
	public override void ShowSolution () {
		miniFocus2.BroadcastMessage("GoGreen");
		miniFocus2.BroadcastMessage("EnableRenderers");
	}
}
