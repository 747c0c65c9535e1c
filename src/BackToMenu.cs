/*
 * Calls ActuallySaveScore on the assigned DontDie, then loads build scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToMenu : MonoBehaviour {

    public DontDie dontDie;

    public void BackToMainMenu()
    {
        dontDie.ActuallySaveScore();
        SceneManager.LoadScene(0);
    }
}
