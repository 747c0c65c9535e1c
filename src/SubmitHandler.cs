/*
 * Unity component whose SubmitTest callback just logs that a submission happened.
 */
using UnityEngine;

public class SubmitHandler : MonoBehaviour {

	public DontDie dontDie;
	
	public void SubmitTest() {
		Debug.Log("Submitted");
	}
}
