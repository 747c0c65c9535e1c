/*
 * Builds each scene's objects in code, and buildSettings maps a build index to the method that
 * creates that scene. BuildMain makes the camera, the canvas texts, the marker, the challenge
 * prefabs under an inactive holder, and one batch controller per difficulty wired to its own Start
 * and Next buttons. BuildScore hands a single DontDie to the menu and submit buttons.
 * ChallengePrefab reads each controller type by reflection to create and assign its shape, lines
 * and focus markers. Child and Drawn are the helpers all of these share.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the game's scene and prefab files would hold, built in code and listed by build index as
/// the build settings would.
/// </summary>
public static class Scenes {

    /// <summary>
    /// Keys are build indices. Calling the value creates that scene's objects in the current scene.
    /// </summary>
    public static readonly IReadOnlyDictionary<int, Action> buildSettings = new Dictionary<int, Action> {
        { 0, BuildMain },
        { 2, BuildScore },
    };

    static void BuildMain()
    {
        GameObject camera = new GameObject("Main Camera");
        // The tag is what Camera.main looks up.
        camera.tag = "MainCamera";
        // An orthographic size of 10 shows 20 world units from the bottom to the top of the
        // screen.
        camera.AddComponent<Camera>().orthographicSize = 10;
        // At z = -10 the camera sits in front of the z = 0 plane, where the circle and ellipse
        // splines lie.
        camera.transform.position = new Vector3(0, 0, -10);
        // Unity UI buttons receive clicks only through an EventSystem in the scene.
        new GameObject("EventSystem").AddComponent<EventSystem>();

        Transform canvas = new GameObject("Canvas").transform;
        Text description = Child("ChallengeDescription", canvas).AddComponent<Text>();
        GameObject progress = Child("ChallengeProgress", canvas);
        progress.AddComponent<Text>();
        GameObject score = Child("ChallengeScore", canvas);
        score.AddComponent<Text>();
        // The score text starts inactive. The batches receive it as ChallengeScore.
        score.SetActive(false);

        // The marker: a SplineMesh with no SplineDef draws the unit circle.
        GameObject player = new GameObject("PlayerControl");
        Drawn(player);
        GameObject background = new GameObject("Background");
        background.tag = "Background";
        background.AddComponent<BackgroundClick>().playerControl = player;
        new GameObject("PersistentDataControl").AddComponent<PersistentDataControl>();

        // Prefabs wait under an inactive holder, so they get no Update until Instantiate copies them.
        GameObject prefabHolder = new GameObject("Prefabs");
        prefabHolder.SetActive(false);
        // Every prefab gets this same description object, and all three batches share the
        // resulting array.
        GameObject[] prefabs = ChallengePrefabs(prefabHolder.transform, description.gameObject);

        GameObject menu = Child("Menu", canvas);
        string[] levels = { "Easy", "Medium", "Hard" };
        // Level indices 0, 1 and 2 become difficultyLevel, the same numbers as the Easy, Medium
        // and Hard cases in DontDie's switch.
        for (int level = 0; level < levels.Length; level++)
        {
            ChallengeBatchController batch = new GameObject(levels[level] + "Batch").AddComponent<ChallengeBatchController>();
            batch.difficultyLevel = level;
            batch.playerControl = player;
            batch.ChallengeScore = score;
            batch.ChallengeProgress = progress;
            batch.ChallengeDescription = description;
            batch.challengePrefabs = prefabs;

            // Each level makes its own inactive Next button. The canvas therefore holds three
            // objects named Next, and a start click shows only the one for its own level.
            GameObject next = Child("Next", canvas);
            next.AddComponent<Button>().onClick.AddListener(batch.nextBtnPress);
            next.SetActive(false);
            Button start = Child("Start" + levels[level], menu.transform).AddComponent<Button>();
            start.onClick.AddListener(batch.StartBatch);
            // Listeners run in the order they were added: the batch starts first, then the menu
            // hides, then this level's Next appears.
            start.onClick.AddListener(() => menu.SetActive(false));
            start.onClick.AddListener(() => next.SetActive(true));
        }
    }

    static void BuildScore()
    {
        // The one DontDie is handed to both the menu handler and the submit handler.
        DontDie dontDie = new GameObject("DontDie").AddComponent<DontDie>();
        Transform canvas = new GameObject("Canvas").transform;
        GameObject menu = Child("Menu", canvas);
        BackToMenu backToMenu = menu.AddComponent<BackToMenu>();
        backToMenu.dontDie = dontDie;
        menu.AddComponent<Button>().onClick.AddListener(backToMenu.BackToMainMenu);
        GameObject submit = Child("Submit", canvas);
        SubmitHandler submitHandler = submit.AddComponent<SubmitHandler>();
        submitHandler.dontDie = dontDie;
        submit.AddComponent<Button>().onClick.AddListener(submitHandler.SubmitTest);
    }

    static GameObject[] ChallengePrefabs(Transform holder, GameObject description)
    {
        // There are thirteen controller types, and their order here is the order of
        // challengePrefabs in every batch.
        return new GameObject[] {
            ChallengePrefab<CircleChallengeController>(holder, description),
            ChallengePrefab<EllipseChallengeController>(holder, description),
            ChallengePrefab<BisectEllipseChallengeController>(holder, description),
            ChallengePrefab<BisectAngleChallengeController>(holder, description),
            ChallengePrefab<CenterOfMassChallengeController>(holder, description),
            ChallengePrefab<DoubleLengthChallengeController>(holder, description),
            ChallengePrefab<EquilateralChallengeController>(holder, description),
            ChallengePrefab<HexagonChallengeController>(holder, description),
            ChallengePrefab<MeetingPointChallengeController>(holder, description),
            ChallengePrefab<MidpointChallengeController>(holder, description),
            ChallengePrefab<NSidedShapeChallengeController>(holder, description),
            ChallengePrefab<ParalellogramChallengeController>(holder, description),
            ChallengePrefab<ParallelLinesChallengeController>(holder, description),
        };
    }

    /// <summary>
    /// A challenge prefab from its controller's fields: the shape (the field whose name ends in
    /// Shape) under the root, and each line and marker under the shape.
    /// </summary>
    static GameObject ChallengePrefab<T>(Transform holder, GameObject description) where T : ChallengeController, new()
    {
        // The object is named after the type without "Controller", so CircleChallengeController
        // becomes CircleChallenge.
        GameObject root = Child(typeof(T).Name.Replace("Controller", ""), holder);
        T controller = root.AddComponent<T>();
        // GetFields returns only public fields, so private fields of the controller are never
        // filled in here.
        FieldInfo[] fields = typeof(T).GetFields();
        // This picks the first GameObject field whose name ends in Shape. If there is none,
        // Array.Find returns null and the next line throws.
        FieldInfo shapeField = Array.Find(fields, f => f.FieldType == typeof(GameObject) && f.Name.EndsWith("Shape"));
        GameObject shape = Child(shapeField.Name, root.transform);
        shape.AddComponent<RenderTools>();
        // Only circleShape and ellipseShape get a drawn curve. Any other shape is an undrawn
        // holder, though the lines and markers under it are drawn.
        if (shapeField.Name == "circleShape")
        {
            Drawn(shape).AddComponent<CircleSpline>();
        }
        if (shapeField.Name == "ellipseShape")
        {
            Drawn(shape).AddComponent<EllipseSpline>();
        }
        shapeField.SetValue(controller, shape);
        foreach (FieldInfo field in fields)
        {
            if (field.FieldType == typeof(LineSpline))
            {
                GameObject line = Child(field.Name, shape.transform);
                line.AddComponent<RenderTools>();
                // The new LineSpline's start and end are both zero until something sets them, so
                // it begins as a single point.
                field.SetValue(controller, Drawn(line).AddComponent<LineSpline>());
            }
            else if (field.Name.StartsWith("miniFocus"))
            {
                GameObject focus = Child(field.Name, shape.transform);
                focus.AddComponent<RenderTools>();
                // Focus markers are small circles of radius 0.2, centred on their own object.
                Drawn(focus).AddComponent<CircleSpline>().radius = 0.2f;
                // The circle's centre marker and the N corner markers are hidden during play, and
                // SetUp leaves some of them as the prefab holds them: off until ShowSolution.
                focus.GetComponent<MeshRenderer>().enabled = typeof(T) != typeof(CircleChallengeController) && typeof(T) != typeof(NSidedShapeChallengeController);
                field.SetValue(controller, focus);
            }
            else if (field.Name == "ChallengeDescription")
            {
                // The controller gets the canvas Text's GameObject, not the Text component.
                field.SetValue(controller, description);
            }
        }
        return root;
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    // Drawn by SplineMesh: the curve is the object's SplineDef, or the unit circle when it has none.
    static GameObject Drawn(GameObject go)
    {
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<SplineMesh>();
        return go;
    }
}
