/*
 * Checks the rules under the jobs one at a time: score comment thresholds, loading saves, the
 * persistent score object across scene loads, the best score per level, drag limits and freezing,
 * the game area margins, angle helpers, the challenge text, the marker's mesh and the ellipse's
 * foci. Tests that need a scene, the screen or saved data begin with Play.Start; the score
 * comment, angle and ellipse tests build what they need directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules and error paths that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Pairs on either side of a boundary, such as 40 and 39.99 or 1 and 0.99, fix where one
    /// comment gives way to the next.
    /// </summary>
    [Theory]
    [InlineData(40f, "TIME FOR AN EYE TEST?")]
    [InlineData(39.99f, "TRY HARDER")]
    [InlineData(9.99f, "NOT TOO BAD")]
    [InlineData(3.2f, "GOOD")]
    [InlineData(1f, "VERY GOOD")]
    [InlineData(0.99f, "EXCELLENT")]
    [InlineData(0.0009f, "HAX!")]
    public void ScoreCommentsFollowTheSmallestThresholdBelowTheScore(float score, string comment)
    {
        Assert.Equal(comment, new ChallengeBatchController().GetScoreComment(score));
    }

    [Fact]
    public void LoadKeepsTheValuesWhenTheSaveIsMissingEmptyOrUnreadable()
    {
        Play.Start();
        PersistentDataControl data = PersistentDataControl.persistentData;
        data.easyScore = 7;
        string file = Path.Combine(Application.persistentDataPath, "savedScore.gd");
        // Three cases in turn: no file (null means delete), an empty file and broken JSON;
        // easyScore, set to 7 in memory, must survive each Load.
        foreach (string text in new[] { null, "", "{not json" })
        {
            if (text == null)
                File.Delete(file);
            else
                File.WriteAllText(file, text);
            data.Load();
            Assert.Equal(7, data.easyScore);
        }
    }

    [Fact]
    public void TheScoresOutliveASceneLoadAndASecondCopyDestroysItself()
    {
        Play.Start();
        PersistentDataControl data = PersistentDataControl.persistentData;
        // Scene 2 and back to scene 0. Of the two frames, the first performs the pending load and
        // the second runs Start on what it built before the end-of-frame destroys, so anything
        // destroyed during that Start is gone by the checks.
        SceneManager.LoadScene(2);
        PlayerLoop.Step();
        SceneManager.LoadScene(0);
        Play.Frames(2);
        Assert.Same(data, PersistentDataControl.persistentData);
        Assert.Same(data, Object.FindObjectsOfType<PersistentDataControl>().Single());
    }

    [Fact]
    public void OnlyALowerScoreBecomesTheLevelsBest()
    {
        Play.Start();
        PersistentDataControl data = PersistentDataControl.persistentData;
        DontDie dontDie = new GameObject("DontDie").AddComponent<DontDie>();
        // Puts level and score in PlayerPrefs, where ActuallySaveScore reads them, then saves.
        void Save(int level, float score)
        {
            PlayerPrefs.SetInt("difficultyLevel", level);
            PlayerPrefs.SetFloat("scoreValue", score);
            dontDie.ActuallySaveScore();
        }
        // Worked: 50 then 60 at level 0 keeps 50 as the easy best while score holds the last
        // value, 60; 40 then replaces 50, 70 at level 2 goes to hardScore, and mediumScore stays
        // 0.
        Save(0, 50);
        Save(0, 60);
        Assert.Equal(50, data.easyScore);
        Assert.Equal(60, data.score);
        Save(0, 40);
        Save(2, 70);
        Assert.Equal(40, data.easyScore);
        Assert.Equal(70, data.hardScore);
        Assert.Equal(0, data.mediumScore);
    }

    [Fact]
    public void ADragStepThatWouldLeaveTheScreenIsDroppedAndTheMarkerIsFrozenWhileTheAnswerShows()
    {
        Play.Start();
        Play.Click("StartEasy");
        PlayerLoop.Step();
        // Screen x 1270 lies 10 pixels from the right edge, inside the 64-pixel side margin; a
        // 20-pixel drag further right is dropped and the marker stays.
        Play.Marker.position = Play.World(1270, 360);
        Play.Drag(new Vector2(640, 360), new Vector2(660, 360));
        Assert.Equal(Play.World(1270, 360), Play.Marker.position);

        // After the first Next the answer shows and a 36-pixel drag does nothing; after the
        // second, 31 frames cover the 30-frame changeover with one to spare, and the same drag
        // moves one unit.
        Play.Marker.position = Vector3.zero;
        Play.Click("Next");
        Play.Drag(new Vector2(640, 360), new Vector2(676, 360));
        Assert.Equal(Vector3.zero, Play.Marker.position);
        Play.Click("Next");
        Play.Frames(31);
        Vector3 thawed = Play.Marker.position;
        Play.Drag(new Vector2(640, 360), new Vector2(676, 360));
        Assert.Equal(thawed + new Vector3(1, 0, 0), Play.Marker.position);
    }

    [Fact]
    public void TheGameAreaKeepsMarginsOfFivePercentAtTheSidesAndTwentyAtTopAndBottom()
    {
        Play.Start();
        // Margins in pixels: 5% of 1280 is 64 at each side and 20% of 720 is 144 at top and
        // bottom, so each pair of points sits one pixel inside and outside x 64 and 1216 or y 144
        // and 576.
        Assert.True(GameUtil.InGameArea(Play.World(65, 145)));
        Assert.True(GameUtil.InGameArea(Play.World(1215, 575)));
        Assert.False(GameUtil.InGameArea(Play.World(63, 360)));
        Assert.False(GameUtil.InGameArea(Play.World(1217, 360)));
        Assert.False(GameUtil.InGameArea(Play.World(640, 143)));
        Assert.False(GameUtil.InGameArea(Play.World(640, 577)));
    }

    [Fact]
    public void AnglesNormalizeIntoMinusPiToPiAndLinesMeasureTheirDirectionInDegrees()
    {
        // 3π/2 wraps to -π/2, π itself comes out as -π, and 1 + 4π returns to 1. The line angle is
        // the direction from start to end: (0, 1) gives 90° and (-1, -1) gives -135°.
        Assert.Equal(-Mathf.PI / 2, GameUtil.NormalizeAngleRadians(3 * Mathf.PI / 2), 5);
        Assert.Equal(-Mathf.PI, GameUtil.NormalizeAngleRadians(Mathf.PI), 5);
        Assert.Equal(1f, GameUtil.NormalizeAngleRadians(1f + 4 * Mathf.PI), 4);
        LineSpline line = new GameObject("line").AddComponent<LineSpline>();
        line.start = new Vector3(1, 1, 0);
        line.end = new Vector3(1, 2, 0);
        Assert.Equal(90, line.Angle(), 3);
        line.end = new Vector3(0, 0, 0);
        Assert.Equal(-135, line.Angle(), 3);
    }

    [Fact]
    public void SetChallengeTextWritesTheDescription()
    {
        // Play.Start loads scene 0, so the /Canvas/ChallengeDescription text read back here
        // exists.
        Play.Start();
        GameUtil.SetChallengeText("HELLO");
        Assert.Equal("HELLO", Play.Text("ChallengeDescription"));
    }

    [Fact]
    public void SplineMeshBuildsOneQuadASegmentAlongItsCurve()
    {
        Play.Start();
        SplineMesh marker = Play.Marker.GetComponent<SplineMesh>();
        // With 8 segments, 4 vertices and 6 indices (two triangles) a segment give 32 and 48.
        // Every vertex lies between 0.92 and 1.08 from the marker's origin, within 1e-4: a band of
        // half-width 0.08 about a unit circle.
        marker.segments = 8;
        marker.RefreshMesh();
        Mesh mesh = marker.GetComponent<MeshFilter>().mesh;
        Assert.Equal(32, mesh.vertices.Length);
        Assert.Equal(48, mesh.triangles.Length);
        Assert.All(mesh.vertices, v => Assert.InRange(v.magnitude, 1 - 0.08f - 1e-4f, 1 + 0.08f + 1e-4f));
    }

    /// <summary>
    /// Radii 3 and 5 in both orders: for points on the curve the distances to the two foci must add
    /// to 10, twice the longer radius, which holds when the foci lie on the longer axis.
    /// </summary>
    [Theory]
    [InlineData(3f, 5f)]
    [InlineData(5f, 3f)]
    public void TheEllipsesFociLieOnItsLongerAxis(float radius1, float radius2)
    {
        EllipseSpline ellipse = new GameObject("ellipse").AddComponent<EllipseSpline>();
        ellipse.radius1 = radius1;
        ellipse.radius2 = radius2;
        for (float u = 0; u < 1; u += 0.1f)
        {
            Vector3 point = ellipse.SplineFunc(u);
            // The new object sits unrotated at the origin, so its local and world points agree;
            // GetFocus1 is compared with the local point and DistanceToF2 gets the world one.
            float sum = (point - ellipse.GetFocus1()).magnitude + ellipse.DistanceToF2(ellipse.transform.TransformPoint(point));
            Assert.Equal(10, sum, 3);
        }
    }
}
