// Stand-in for the Unity player: sets the screen, loads the first scene, then reads one command a
// line, runs a frame after each and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    const int dragFrames = 10;

    static void Main()
    {
        Screen.SetResolution(1280, 720, false);
        SceneManager.buildSettings = Scenes.buildSettings;
        SceneManager.LoadScene(0);
        // The Unity player runs frames continuously. Here a frame runs only after loading and
        // after each command, so no time passes between inputs, and "wait N" is how N frames pass
        // (N-1 in the loop plus the usual one).
        PlayerLoop.Step();
        PrintScreen();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            try
            {
                if (!Run(words))
                {
                    Console.WriteLine("commands: click NAME | drag X1 Y1 X2 Y2 | touch X1 Y1 X2 Y2 [KEY] | key NAME | wait N");
                    continue;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("bad command: " + line);
                continue;
            }
            PlayerLoop.Step();
            // Touches last only for the frame they were set in, whereas Unity reports whatever
            // fingers are on the screen in each frame.
            Input.touches = new Touch[0];
            PrintScreen();
        }
    }

    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1]);
                if (button == null)
                    Console.WriteLine("no button " + words[1]);
                else
                    button.onClick.Invoke();
                return true;
            case "drag":
            case "touch":
                float[] n = words.Skip(1).Take(4).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                bool touch = words[0] == "touch";
                // A key word after a touch is pressed in the frame where the finger lifts.
                KeyCode? key = touch && words.Length > 5 ? Enum.Parse<KeyCode>(words[5]) : null;
                Swipe(touch, new Vector2(n[0], n[1]), new Vector2(n[2], n[3]));
                if (key != null)
                    Input.keysDown.Add(key.Value);
                return true;
            case "key":
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                return true;
            case "wait":
                for (int i = 1; i < int.Parse(words[1]); i++)
                    PlayerLoop.Step();
                return true;
        }
        return false;
    }

    // A press at from, a move to `to` over several frames, then the release in the command's last frame.
    static void Swipe(bool touch, Vector2 from, Vector2 to)
    {
        for (int i = 0; i <= dragFrames; i++)
        {
            Vector3 at = (Vector3)from + ((Vector3)to - from) * (i / (float)dragFrames);
            if (touch)
                Input.touches = new[] { new Touch { position = at, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved } };
            else
            {
                Input.mousePosition = at;
                Input.mouseButtons[0] = i > 0;
            }
            PlayerLoop.Step();
        }
        if (touch)
            Input.touches = new[] { new Touch { position = to, phase = TouchPhase.Ended } };
        else
            Input.mouseButtons[0] = false;
    }

    static void PrintScreen()
    {
        Console.WriteLine("--- scene " + SceneManager.GetActiveScene().buildIndex);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine(text.name + ": " + text.text);
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
            Console.WriteLine("button " + button.name);
        Camera camera = Camera.main;
        if (camera == null)
            return;
        foreach (MeshRenderer renderer in UnityEngine.Object.FindObjectsOfType<MeshRenderer>())
        {
            Mesh mesh = renderer.GetComponent<MeshFilter>().mesh;
            if (!renderer.enabled || mesh == null || mesh.vertices.Length == 0)
                continue;
            Vector3[] points = mesh.vertices.Select(v => camera.WorldToScreenPoint(renderer.transform.TransformPoint(v))).ToArray();
            Color c = renderer.material.color;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "mesh {0} #{1:X2}{2:X2}{3:X2} x {4:0}..{5:0} y {6:0}..{7:0}",
                renderer.name, (int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255),
                points.Min(p => p.x), points.Max(p => p.x), points.Min(p => p.y), points.Max(p => p.y)));
        }
    }
}
