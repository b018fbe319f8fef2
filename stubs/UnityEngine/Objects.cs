// A plain stand-in for the Unity engine, not the engine: only the members that src/ calls, so
// that the game's scripts build and run here. The host's part is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool gone;

        internal virtual void Remove() => gone = true;

        /// <summary>
        /// Removal is immediate here, so Find and the tag searches drop the object at once. Unity
        /// delays the actual destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => obj.Remove();

        /// <summary>
        /// The copy is always active and the rotation argument is ignored. Unity's copy keeps the
        /// original's active state and takes the given rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour behaviour) behaviour.started = false;
                copy.Attach(clone);
            }
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) => Engine.Live.FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live.FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live.Where(g => g.tag == tag).ToArray();

        internal override void Remove()
        {
            gone = true;
            foreach (var child in transform.children.ToArray()) child.gameObject.Remove();
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void Remove()
        {
            gone = true;
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform up;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => up;
            // Keeps the local position, so the world position shifts. Unity's parent setter keeps
            // the world position instead.
            set { up?.children.Remove(this); up = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            // The world position adds only the parent's position, ignoring its rotation and scale,
            // which Unity takes into account.
            get => up == null ? localPosition : up.position + localPosition;
            set => localPosition = up == null ? value : value - up.position;
        }

        public Transform GetChild(int index) => children[index];
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        // Moves along the object's own axes, turned by its z rotation.
        public void Translate(Vector3 translation)
        {
            double a = eulerAngles.z * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a);
            localPosition += new Vector3((float)(translation.x * cos - translation.y * sin),
                (float)(translation.x * sin + translation.y * cos), translation.z);
        }

        public void Rotate(Vector3 eulers) => eulerAngles.z = ((eulerAngles.z + eulers.z) % 360 + 360) % 360;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName));

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.routines.Add((this, routine, Engine.frame));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { by = this, method = methodName, next = Engine.time + time, rate = repeatRate });
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => rng.Next(minInclusive, maxExclusive);
    }

    public static class Input
    {
        public static bool GetKey(string name) => Engine.keys.Contains(name);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, while Unity's value varies with each frame's real
        /// duration.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitCalled = true;
    }

    public class Sprite : Object { }
    public class SpriteRenderer : Component { public Sprite sprite; }
    public class Animator : Component { public bool enabled = true; }
    public class WaitForEndOfFrame { }
}
