using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DoubleLengthChallengeController : ChallengeController {

	public GameObject shapePrefab;
	public GameObject ChallengeDescription;
	private Text txtRef;

	public GameObject doubleLengthShape;
	public LineSpline lineShape1;
	public LineSpline lineShape2;
	public LineSpline lineShape3;

	public GameObject miniFocus1;
	public GameObject miniFocus2;
	public GameObject miniFocus3;

	public Vector3 oldPlayerPos;

	// instructions message
	private string description = "DOUBLE LENGTH";

	/// <summary>
	/// All three markers must fit, including the hidden target miniFocus2.
	/// </summary>
	public override IEnumerable<SplineDef> GetBoundedSplines (){
		foreach(SplineDef sd in miniFocus1.GetComponentsInChildren<SplineDef>()){
			yield return sd;
		}
		foreach(SplineDef sd in miniFocus2.GetComponentsInChildren<SplineDef>()){
			yield return sd;
		}
		foreach(SplineDef sd in miniFocus3.GetComponentsInChildren<SplineDef>()){
			yield return sd;
		}
	}

	// makes a random line inside this object for player to lengthfy
	public override void SetUp () {

		// color the mesh
		doubleLengthShape.GetComponent<RenderTools>().RandomColorChildren();

		float randomRange = Random.Range(3.5f,4.5f);
		Vector3 randomDir1 = new Vector3(
			Random.Range(-1f,1f),Random.Range(-1f,1f), 0f
		);
		// Exactly opposite randomDir1, so pos2 mirrors pos1 through the shared start. The full
		// line from pos1 to pos2 is double the given length.
		Vector3 randomDir2 = new Vector3(
			-randomDir1.x,-randomDir1.y, 0f
		);
		// Both vectors are normalized to the same random length. For example, direction (0.6,0.8)
		// with length 4 gives pos1 (2.4,3.2) and pos2 (-2.4,-3.2).
		Vector3 pos1 = randomDir1.normalized * randomRange;
		Vector3 pos2 = randomDir2.normalized * randomRange;


		// spline 1 represents vector from start to end
		lineShape1.start = Vector3.zero;
		lineShape1.end = pos1;
		miniFocus1.transform.localPosition = pos1;

		// spline 2 is what we want to make
		lineShape2.start = Vector3.zero;
		lineShape2.end = pos2;
		miniFocus2.transform.localPosition = pos2;

		// spline3 is what we want the player to help make
		lineShape3.start = Vector3.zero;
		// The player's line starts at the shared origin. Its end follows the player in Update.
		miniFocus3.transform.localPosition = Vector3.zero;

		// hide the solution spline
		lineShape2.BroadcastMessage("DisableRenderers");
		miniFocus2.BroadcastMessage("DisableRenderers");

		// set question text
		txtRef = ChallengeDescription.GetComponent<Text>();
		txtRef.text = description;
	}

	public void Update(){
		// do we need to redo the third charater-controlled line
		if(oldPlayerPos != playerControl.transform.position){
			// end is in lineShape3's local space, so the player's world position is converted
			// first.
			lineShape3.end = lineShape3.transform.InverseTransformPoint(playerControl.transform.position);
			lineShape3.GetComponent<SplineMesh>().RefreshMesh();
		}
	}

	// distance from player-controlled line endpoint to target point
	public override float GetScore () {
		// TransformPoint(Vector3.zero) is miniFocus2's world position.
		float distance = (miniFocus2.transform.TransformPoint(Vector3.zero) - playerControl.transform.position).magnitude;
		return distance * 10f;
	}

	// make visible the solution object (spline2)
	public override void ShowSolution () {
		lineShape2.BroadcastMessage("GoGreen");
		miniFocus2.BroadcastMessage("GoGreen");
		lineShape2.BroadcastMessage("EnableRenderers");
		miniFocus2.BroadcastMessage("EnableRenderers");
	}
}
