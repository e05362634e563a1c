// Stand-in of the Unity engine (not the engine): input, time, the console's gizmos, scenes and the
// player loop, which the host runs one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { I, M, P, Q }

    public enum CursorLockMode { None, Locked }

    // The host sets what is held or pressed for the next frame; it lasts that frame.
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> buttons = new HashSet<string>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Time
    {
        public static float timeScale = 1;

        // A frame of the stand-in takes no real time: the host sets its length.
        public static float unscaledDeltaTime = 0.02f;
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    // No scene view here: each call is recorded as a line for the host to print.
    public static class Gizmos
    {
        public static List<string> drawn = new List<string>();

        public static void DrawSphere(Vector3 center, float radius) => drawn.Add($"sphere at {center} radius {radius}");
        public static void DrawRay(Ray r) => drawn.Add($"ray from {r.origin} direction {r.direction}");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public static class PlayerLoop
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> scene = new List<GameObject>();
        public static string sceneName;
        public static int frame;
        internal static string pending;

        // Every object of the old scene is gone and the one registered under that name is built.
        public static void Load(string name)
        {
            pending = null;
            scene.Clear();
            sceneName = name;
            scenes[name]();
        }

        // Starts, then updates, the behaviours of active objects; objects made during the frame
        // start on the next. Then the physics step, unless time stands still, and a pending load.
        public static void Frame()
        {
            frame++;
            List<MonoBehaviour> behaviours = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            if (Time.timeScale != 0)
            {
                foreach (Rigidbody body in scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Rigidbody>())
                {
                    body.Step();
                }
            }
            Input.axes.Clear();
            Input.buttons.Clear();
            Input.keys.Clear();
            if (pending != null)
            {
                Load(pending);
            }
        }

        // As the editor's scene view does.
        public static void DrawGizmos()
        {
            foreach (MonoBehaviour behaviour in scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, "OnDrawGizmos");
            }
        }

        // Scripts' messages are called by name; what one throws is printed as the engine's console
        // does, and the frame goes on.
        private static void Call(MonoBehaviour behaviour, string message)
        {
            try
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loaded at the end of the current frame.
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.pending = sceneName;
        }
    }
}
