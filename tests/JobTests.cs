/*
 * Plays the game end to end through Play and PlayerLoop.Step, one test per job: starting a batch,
 * each challenge's layout, guide line and scoring, mouse and touch dragging, the two presses of
 * Next, the final total and score scene, submitting and saving, reading a save back, and Escape.
 * Each test opens with Play.Start, which restarts the stubbed player and loads scene 0, because
 * preferences, input, scenes and the object list are static and would otherwise carry over. Time
 * passes only when a test calls Step or Frames, so every timing below is counted in those calls.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One test for each job, through the game as the host runs it.</summary>
public class JobTests
{
    /// <summary>
    /// The score is set to 5 first so that the 0 read afterwards shows StartHard resets it; the
    /// same press stores 10 challenges and level 2, hides the menu and shows Next.
    /// </summary>
    [Fact]
    public void StartingABatchShowsAChallengeAndStoresTheSettings()
    {
        Play.Start();
        PlayerPrefs.SetFloat("scoreValue", 5);
        Play.Click("StartHard");
        Assert.Equal(0, PlayerPrefs.GetFloat("scoreValue"));
        Assert.Equal(10, PlayerPrefs.GetInt("numberOfChallenges"));
        Assert.Equal(2, PlayerPrefs.GetInt("difficultyLevel"));
        Assert.NotEmpty(Play.Text("ChallengeDescription"));
        Assert.Equal("1/10", Play.Text("ChallengeProgress"));
        Assert.Null(GameObject.Find("/Canvas/Menu"));
        Assert.NotNull(GameObject.Find("/Canvas/Next"));
    }

    /// <summary>
    /// The cases cover prefab indices 0 to 12 of the easy batch, each with the description its
    /// challenge must show.
    /// </summary>
    [Theory]
    [InlineData(0, "CENTER")]
    [InlineData(1, "SECOND FOCUS")]
    [InlineData(2, "BISECT ELLIPSE")]
    [InlineData(3, "BISECT ANGLE")]
    [InlineData(4, "CENTER OF MASS")]
    [InlineData(5, "DOUBLE LENGTH")]
    [InlineData(6, "EQUILATERAL")]
    [InlineData(7, "HEXAGON")]
    [InlineData(8, "MEETING POINT")]
    [InlineData(9, "MIDPOINT")]
    [InlineData(10, "N")]
    [InlineData(11, "PARALELLOGRAM")]
    [InlineData(12, "PARALLEL")]
    public void EachChallengeLaysOutFollowsTheMarkerAndScoresTheRevealedAnswer(int index, string description)
    {
        Play.Start();
        ChallengeBatchController batch = Play.Batch(0);
        // The challenge is built straight from the prefab list under the batch and sent Begin by
        // message, so the index is picked here; the Step after it runs its Start and first Update.
        GameObject challenge = UnityEngine.Object.Instantiate(batch.challengePrefabs[index], batch.transform);
        challenge.BroadcastMessage("Begin");
        PlayerLoop.Step();
        ChallengeController controller = challenge.GetComponent<ChallengeController>();
        Assert.Equal(description, Play.Text("ChallengeDescription"));
        Assert.NotEmpty(controller.GetBoundedSplines());
        Assert.True(controller.BoundedSplinesInBounds());

        // GetMethod finds a public Update, declared or inherited; only then is a guide line
        // expected whose world end equals the marker (Vector3 equality allows 1e-5), with a mesh
        // vertex within 0.2 of that end in the line's own space. First fails the test if no such
        // line exists.
        Play.Marker.position = new Vector3(1.5f, -2, 0);
        PlayerLoop.Step();
        if (controller.GetType().GetMethod("Update") != null)
        {
            LineSpline guide = challenge.GetComponentsInChildren<LineSpline>().First(l => l.transform.TransformPoint(l.end) == Play.Marker.position);
            Vector3 end = guide.transform.InverseTransformPoint(Play.Marker.position);
            Assert.Contains(guide.GetComponent<MeshFilter>().mesh.vertices, v => (v - end).magnitude < 0.2f);
        }

        // Renderers that are disabled before ShowSolution are kept, so at least one green answer
        // renderer must be among those the reveal turned on.
        Renderer[] drawn = challenge.GetComponentsInChildren<Renderer>();
        Renderer[] hidden = drawn.Where(r => !r.enabled).ToArray();
        controller.ShowSolution();
        Renderer[] answer = challenge.GetComponentsInChildren<Renderer>().Where(r => r.enabled && Play.IsGreen(r)).ToArray();
        Assert.Contains(answer, hidden.Contains);
        Renderer focus = answer.FirstOrDefault(r => r.GetComponent<CircleSpline>() != null);
        LineSpline line = answer.Select(r => r.GetComponent<LineSpline>()).FirstOrDefault(l => l != null);
        // The target is the centre of a green answer circle if there is one, else the world point
        // of the first answer line at parameter 0.5.
        Vector3 point = focus != null ? focus.transform.position : line.transform.TransformPoint(line.SplineFunc(0.5f));
        // For the N-sided shape, no renderer visible before the reveal may have a line end, or for
        // non-lines its origin, within 0.1 of the answer point, so the answer is not already
        // drawn.
        if (controller is NSidedShapeChallengeController)
            Assert.DoesNotContain(drawn.Except(hidden), r => (r.GetComponent<LineSpline>() is LineSpline l ? new[] { l.start, l.end } : new[] { Vector3.zero })
                .Any(end => (r.transform.TransformPoint(end) - point).magnitude < 0.1f));
        // Moves the marker, runs one frame so the controller reacts, then reads the score.
        float Score(Vector3 at)
        {
            Play.Marker.position = at;
            PlayerLoop.Step();
            return controller.GetScore();
        }
        float near = Score(point);
        Assert.InRange(near, 0, 0.5f);
        // In at least one of the two directions, moving the marker 3 units along x or along y must
        // raise the score by more than 5.
        Assert.True(Math.Max(Score(point + new Vector3(3, 0, 0)), Score(point + new Vector3(0, 3, 0))) > near + 5);
        if (controller is BisectAngleChallengeController bisect)
        {
            // The answer a little under 180° and a guess a little over -180°: close across ±180°.
            bisect.lineShape3.end = new Vector3(-20, 1, 0);
            // Worked: atan2(1, 20) is about 2.86°, so the true gap across ±180° is about 5.72°,
            // and at 200 per degree the score is about 1145, checked to one decimal place; a
            // difference taken without wrapping would be near 354°.
            Assert.Equal(2 * Mathf.Atan2(1, 20) * Mathf.Rad2Deg * 200, Score(bisect.lineShape4.transform.TransformPoint(new Vector3(-20, -1, 0))), 1);
        }
    }

    /// <summary>
    /// A drag from the screen centre 36 pixels right and 18 down moves the marker by (1, -0.5), so
    /// at 1280×720 one world unit spans 36 pixels and screen y grows upward.
    /// </summary>
    [Fact]
    public void TheMouseDragsTheMarker()
    {
        Play.Start();
        Play.Click("StartEasy");
        PlayerLoop.Step();
        Vector3 before = Play.Marker.position;
        Play.Drag(new Vector2(640, 360), new Vector2(676, 342));
        Assert.Equal(before + new Vector3(1, -0.5f, 0), Play.Marker.position);
    }

    /// <summary>
    /// The Moved touch adds (36, 18) pixels and the Ended touch another (36, 0), so the expected
    /// (2, 0.5) shows both steps move the marker. The Ended touch is still in Input.touches when
    /// Escape is pressed, since Step clears only the keys; the last test presses Escape with no
    /// touches and gets scene 0 instead.
    /// </summary>
    [Fact]
    public void ATouchSwipeDragsTheMarkerAndEscapeDuringATouchQuits()
    {
        Play.Start();
        Play.Click("StartEasy");
        PlayerLoop.Step();
        Vector3 before = Play.Marker.position;
        Input.touches = new[] { new Touch { position = new Vector2(640, 360), phase = TouchPhase.Began } };
        PlayerLoop.Step();
        Input.touches = new[] { new Touch { position = new Vector2(676, 378), phase = TouchPhase.Moved } };
        PlayerLoop.Step();
        Input.touches = new[] { new Touch { position = new Vector2(712, 378), phase = TouchPhase.Ended } };
        PlayerLoop.Step();
        Assert.Equal(before + new Vector3(2, 0.5f, 0), Play.Marker.position);
        Assert.False(Application.hasQuit);

        Input.keysDown.Add(KeyCode.Escape);
        PlayerLoop.Step();
        Assert.True(Application.hasQuit);
    }

    /// <summary>
    /// The first Next scores and writes the score to two places, five spaces and its comment, turns
    /// the answer green and freezes the marker; the second hides the score and frees the marker.
    /// </summary>
    [Fact]
    public void NextScoresRevealsThenSpinsAwayToTheNextChallenge()
    {
        Play.Start();
        Play.Click("StartEasy");
        PlayerLoop.Step();
        ChallengeBatchController batch = Play.Batch(0);
        ChallengeController first = Play.Challenge;

        Play.Click("Next");
        float score = batch.GetScore();
        Assert.Equal(score.ToString("0.00") + "     " + batch.GetScoreComment(score), Play.Text("ChallengeScore"));
        Assert.Contains(first.GetComponentsInChildren<Renderer>(), r => r.enabled && Play.IsGreen(r));
        Assert.False(GameObject.FindWithTag("Background").GetComponent<BackgroundClick>().playerCanMove);

        Play.Click("Next");
        Assert.Null(Play.Text("ChallengeScore"));
        Assert.True(GameObject.FindWithTag("Background").GetComponent<BackgroundClick>().playerCanMove);
        Vector3 start = first.transform.position;
        // The old challenge travels 1 unit per frame: 10 units after 10 frames, to three decimal
        // places.
        Play.Frames(10);
        Assert.Equal(10, (first.transform.position - start).magnitude, 3);
        // After 29 frames the progress still reads 1/10 and the 30th swaps in the next challenge
        // and destroys the first, which the null check sees through Unity-style equality on
        // destroyed objects.
        Play.Frames(19);
        Assert.Equal("1/10", Play.Text("ChallengeProgress"));
        PlayerLoop.Step();
        Assert.Equal("2/10", Play.Text("ChallengeProgress"));
        Assert.True(first == null);
        Assert.NotNull(Play.Challenge);
    }

    /// <summary>
    /// Medium is batch level 1. Each round steps once so the challenge starts, presses Next to
    /// score and adds the batch score, presses Next again and waits out the 30-frame changeover;
    /// after the tenth, one frame is enough for the pending load of scene 2.
    /// </summary>
    [Fact]
    public void AfterTheLastRoundTheTotalIsStoredAndTheScoreScreenLoads()
    {
        Play.Start();
        Play.Click("StartMedium");
        ChallengeBatchController batch = Play.Batch(1);
        float total = 0;
        for (int round = 1; round <= 10; round++)
        {
            PlayerLoop.Step();
            Play.Click("Next");
            total += batch.GetScore();
            Play.Click("Next");
            Play.Frames(round < 10 ? 30 : 1);
        }
        Assert.Equal(total, PlayerPrefs.GetFloat("scoreValue"));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheScoreScreenSubmitsAndSavesTheScoreOnItsWayToTheMenu()
    {
        Play.Start();
        // Score and level are set by hand and scene 2 is loaded directly, so no batch has to be
        // played.
        PlayerPrefs.SetFloat("scoreValue", 42.5f);
        PlayerPrefs.SetInt("difficultyLevel", 1);
        SceneManager.LoadScene(2);
        PlayerLoop.Step();

        // Console output is redirected to catch what Submit prints, and restored in finally so a
        // failing click does not leave later tests writing into this buffer.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Play.Click("Submit");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal("Submitted", log.ToString().Trim());

        // Menu requests scene 0 and the Step performs it; the file must hold 42.5 both as the last
        // score and, because level 1 is set, as the medium best, in the compact "key":value form
        // System.Text.Json writes without indentation.
        Play.Click("Menu");
        PlayerLoop.Step();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "savedScore.gd"));
        Assert.Contains("\"score\":42.5", saved);
        Assert.Contains("\"mediumScore\":42.5", saved);
    }

    /// <summary>
    /// The second Start reuses the first run's data folder instead of a new temporary one, so the
    /// file written by Save is there to load.
    /// </summary>
    [Fact]
    public void SavedScoresAreReadBackAtTheNextStart()
    {
        Play.Start();
        PersistentDataControl.persistentData.hardScore = 12;
        PersistentDataControl.persistentData.Save();
        Play.Start(Application.persistentDataPath);
        Assert.Equal(12, PersistentDataControl.persistentData.hardScore);
    }

    /// <summary>
    /// With no touches Escape returns to scene 0; the progress text is found but empty, where a
    /// hidden text would give null.
    /// </summary>
    [Fact]
    public void EscapeDuringAGameGoesBackToTheMainScene()
    {
        Play.Start();
        Play.Click("StartEasy");
        Input.keysDown.Add(KeyCode.Escape);
        PlayerLoop.Step();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("/Canvas/Menu/StartEasy"));
        Assert.Equal("", Play.Text("ChallengeProgress"));
    }
}
