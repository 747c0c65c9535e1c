/*
 * Starts the stubbed player as the host does and then acts as a player: pressing buttons by name,
 * stepping frames, dragging with the mouse, turning screen points into world points, and finding
 * the marker, a batch, the current challenge and canvas texts. The assembly attribute stops xUnit
 * from running tests in parallel, since the player loop, input, preferences and scenes are all
 * static.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, and works it as a player would.</summary>
static class Play
{
    public static void Start(string dataPath = null)
    {
        PlayerLoop.Restart();
        // A new temporary folder per start keeps one test's save files out of the next, unless a
        // path is passed to read an earlier save.
        Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
        // The pixel figures in the tests, such as 36 pixels per unit and the margin checks, assume
        // this 1280×720 screen.
        Screen.SetResolution(1280, 720, false);
        SceneManager.buildSettings = Scenes.buildSettings;
        // Loads wait for the end of a frame, so scene 0 is built by the Step that follows.
        SceneManager.LoadScene(0);
        PlayerLoop.Step();
    }

    public static void Click(string button)
    {
        // Single fails the test unless exactly one Button found has this name.
        UnityEngine.Object.FindObjectsOfType<Button>().Single(b => b.name == button).onClick.Invoke();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.Step();
    }

    /// <summary>Null while the text is hidden.</summary>
    public static string Text(string name) => GameObject.Find("/Canvas/" + name)?.GetComponent<Text>().text;

    public static Transform Marker => GameObject.Find("/PlayerControl").transform;

    public static ChallengeBatchController Batch(int level) =>
        UnityEngine.Object.FindObjectsOfType<ChallengeBatchController>().Single(b => b.difficultyLevel == level);

    public static ChallengeController Challenge => UnityEngine.Object.FindObjectsOfType<ChallengeController>().Single();

    /// <summary>
    /// The z of 10 is the depth from the camera at which the screen point is taken.
    /// </summary>
    public static Vector3 World(float x, float y) => Camera.main.ScreenToWorldPoint(new Vector3(x, y, 10));

    /// <summary>
    /// The first Step shows the game the start point with the button up, the second the end point
    /// with it held, so the drag covers one step; the button is let go without another Step.
    /// </summary>
    public static void Drag(Vector2 from, Vector2 to)
    {
        Input.mousePosition = from;
        PlayerLoop.Step();
        Input.mousePosition = to;
        Input.mouseButtons[0] = true;
        PlayerLoop.Step();
        Input.mouseButtons[0] = false;
    }

    /// <summary>
    /// The components must be exactly 0, 1 and 0: a colour only close to green does not count.
    /// </summary>
    public static bool IsGreen(Renderer r) => r.material.color.r == 0 && r.material.color.g == 1 && r.material.color.b == 0;
}
