// Stand-in for the Unity engine: scene loading by build index, and the event system.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int active = -1;
        internal static int pending = -1;

        /// <summary>The game's build settings: what builds each scene, by build index.</summary>
        public static IReadOnlyDictionary<int, Action> buildSettings = new Dictionary<int, Action>();

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void LoadPending()
        {
            int index = pending;
            pending = -1;
            if (index < 0)
                return;
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent is null && !g.keptOnLoad).ToArray())
                root.Remove();
            active = index;
            buildSettings[index]();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        void OnEnable() => current = this;

        // The host's pointer only drags on the background: buttons are pressed by name.
        public bool IsPointerOverGameObject() => false;
    }
}
