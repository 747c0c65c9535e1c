/*
 * Static helpers that set the challenge UI text, wrap angles, and test a world point's screen
 * position against the main camera.
 */
using UnityEngine;

public class GameUtil {

	public static void Status (string message) {
	}
	
	public static void Info (string message) {
	}
	
	public static void SetChallengeText(string newText) {
		// Looks the text up by its full hierarchy path on each call.
		UnityEngine.UI.Text uiTextComponent = 
			GameObject.Find("/Canvas/ChallengeDescription").GetComponent<UnityEngine.UI.Text>();
		uiTextComponent.text = newText;
	}
	
	/// <summary>
	/// Wraps any angle into [-π, π). For 3π/2, turns = 0.25, and the result is (0.25-0.5)·2π =
	/// -π/2.
	/// </summary>
	public static float NormalizeAngleRadians(float aRadians) {
		float turns = (aRadians - Mathf.PI) / (Mathf.PI * 2);
		turns = turns - Mathf.Floor(turns);
		return (turns - 0.5f) * 2 * Mathf.PI;
	}
	
	public static bool InGameArea (Vector3 worldPos) {
		
		Vector3 scr = Camera.main.WorldToScreenPoint(worldPos); 
		
		float screenHeight = Screen.height;
		float screenWidth = Screen.width;
		
		int xMarginPercent = 5;
		int yMarginPercent = 10;
		
		float xMarginPx = (screenWidth / 100.0f) * xMarginPercent;
		float yMarginPx = (screenHeight / 100.0f) * yMarginPercent;

		// The vertical margin is doubled. On a 1000px-high screen, y must lie between 200 and 800,
		// while x keeps a 5% margin on each side.
		float vertTop = screenHeight - yMarginPx * 2;
		float vertBottom = yMarginPx * 2;
		float horLeft = xMarginPx;
		float horRight = screenWidth - xMarginPx;

		if (scr.x < horLeft || scr.x > horRight || scr.y < vertBottom || scr.y > vertTop) {
			return false;
		} else {		
			return true;
		}	
	}

	public static bool InScreenBounds (Vector3 worldPos) {
		
		Vector3 scr = Camera.main.WorldToScreenPoint(worldPos); 		
		// Points exactly on an edge count as inside, and depth (z) is not tested.
		if (scr.x < 0 || scr.x > Screen.width || scr.y < 0 || scr.y > Screen.height) {
			return false;
		} else {		
			return true;
		}	
	}


}
