using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Base for one puzzle round. Subclasses supply SetUp, the splines that must fit in the play area,
/// the score and the solution reveal.
/// </summary>
public class ChallengeController : MonoBehaviour {

	protected GameObject playerControl;

	void Start () {
		playerControl = GameObject.Find("/PlayerControl");
		playerControl.transform.position = new Vector3(Random.Range(-3f,3f),Random.Range(-3f,3f),0f);
	}

	public void Begin () {
		// Retries random layouts up to 500 times. If every attempt fails, the last layout stays in
		// place.
		for(int i = 0; i<500; i++) {
			// Order matters: reset, then SetUp, then jiggle. The bounds test uses world positions,
			// so it must run after the final offset and rotation.
			ResetSpin();
			SetUp();
			JiggleChallenge();
			GameUtil.Status("setup atttempt: " + i);
			if(BoundedSplinesInBounds()){
				break;
			}
		}
	}


	// jiggles shape so it can be rotated and zoomed
	public void JiggleChallenge () {
		Vector3 randomOffset = new Vector3(
			Random.Range(-1f,1f),
			Random.Range(-1f,1f),
			0f
		);
		transform.position += randomOffset;

		Vector3 randomRot = new Vector3(0f,0f, Random.Range(0f,360f));
		transform.eulerAngles = randomRot;
	}

	// make sure shape isn't rotated b4 setting it up
	public void ResetSpin () {
		transform.position = Vector3.zero;
		transform.eulerAngles = Vector3.zero;
	}

	public virtual void SetUp() {
		Debug.LogError("Error: ChallengeController.SetUp() not overridden in child '"+GetType().Name+"'");
	}


	// checks to see if whole spline is on map.
	public bool SplineInBounds (SplineDef sd) {
		// Steps of 0.01 while t < 1 give about 100 samples. Points between samples are not tested.
		for(float tick = 0f; tick < 1.0f ; tick += 0.01f) {
			// Get point on spline
			var localPoint = sd.SplineFunc(tick);
			// And project it out to world coord
			var worldPoint = sd.transform.TransformPoint(localPoint);
			// Stop if the point is off the map
			if (!GameUtil.InGameArea(worldPoint)) {
				return false;
			}
		}
		return true;
	}

	// return all relevant splines for the problem.
	public virtual IEnumerable<SplineDef> GetAllSplines (){
		yield break;
	}

	// return all splines that must be in the map.
	// includes solution. not every spline.
	public virtual IEnumerable<SplineDef> GetBoundedSplines (){
		yield break;
	}

	// for each spline in bounds, return true.  if one fails, return false.
	// used to generate a random problem that can be solved within the play space
	public bool BoundedSplinesInBounds(){
		// An empty set of bounded splines passes.
		foreach(SplineDef sd in GetBoundedSplines()){
			if(!SplineInBounds(sd)){
				return false;
			}
		}
		return true;
	}

	// How close to solution is the player?  For use with timing and/or score keeping.
	public virtual float GetScore (){
		return 0f;
	}

	public virtual void ShowSolution (){}
	public virtual GameObject MakeShape (){return null;}
}
