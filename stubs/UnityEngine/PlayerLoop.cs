// Stand-in for the Unity engine: the frame loop that the host and the tests step.
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>One frame: Start for new behaviours, every Update, then destroys and a pending scene load.</summary>
        public static void Step()
        {
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.running)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.started && behaviour.running)
                    behaviour.Call("Update");
            Object.DestroyDoomed();
            SceneManager.LoadPending();
            Input.keysDown.Clear();
        }

        /// <summary>As a new start of the player: no objects, preferences, input or pending work.</summary>
        public static void Restart()
        {
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent is null).ToArray())
                root.Remove();
            Object.DestroyDoomed();
            SceneManager.pending = -1;
            PlayerPrefs.DeleteAll();
            Input.keysDown.Clear();
            Input.mouseButtons[0] = false;
            Input.touches = new Touch[0];
            Application.hasQuit = false;
        }
    }
}
