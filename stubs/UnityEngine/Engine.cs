// A plain stand-in for the Unity engine, not the engine: the frame loop, scenes and UI that src/
// calls, and the host's part (Engine), which runs frames and hands on keys and clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public MonoBehaviour by; public string method; public float next, rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour by, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
        internal static List<Timer> timers = new List<Timer>();
        internal static HashSet<string> keys = new HashSet<string>();
        internal static int frame;
        internal static float time;
        internal static string scene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // The scene builders by name, as the build's scene files would be.
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool QuitCalled { get; internal set; }
        public static IEnumerable<GameObject> Live => objects.Where(g => g.active && !g.gone);

        public static void Hold(string key, bool down)
        {
            if (down) keys.Add(key); else keys.Remove(key);
        }

        public static void Click(GameObject target)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray()) Send(behaviour, "OnMouseDown");
        }

        internal static object Send(MonoBehaviour behaviour, string message)
        {
            var key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(behaviour, null);
        }

        static bool Alive(MonoBehaviour behaviour) => !behaviour.gone && behaviour.gameObject.active && !behaviour.gameObject.gone;

        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            // By index, so that objects made during the frame get their Start and Update in it too.
            for (int i = 0; i < objects.Count; i++)
                foreach (var behaviour in objects[i].components.OfType<MonoBehaviour>().ToArray())
                {
                    if (Alive(behaviour) && !behaviour.started) { behaviour.started = true; Send(behaviour, "Start"); }
                    if (Alive(behaviour)) Send(behaviour, "Update");
                }
            foreach (var r in routines.ToArray())
                if (r.frame < frame && (!Alive(r.by) || !r.routine.MoveNext())) routines.Remove(r);
            timers.RemoveAll(t => !Alive(t.by));
            foreach (var t in timers.ToArray())
                if (time >= t.next && Alive(t.by)) { t.next += t.rate; Send(t.by, t.method); }
            objects.RemoveAll(g => g.gone);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };

        /// <summary>
        /// The load happens at once here: every object is marked gone and the lists are cleared
        /// before the builder runs. Unity instead completes a LoadScene in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var g in Engine.objects) g.gone = true;
            Engine.objects.Clear();
            Engine.routines.Clear();
            Engine.timers.Clear();
            Engine.scene = sceneName;
            Engine.Scenes[sceneName]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }
    public class Image : MonoBehaviour { public Sprite sprite; }
    public class Slider : MonoBehaviour { public float value; }
}
