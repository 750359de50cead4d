// Stand-in for the Unity engine: only the members the mod and its host call.
// GameObject.Frame plays one engine frame for the behaviours on that object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public class Transform
    {
        public Transform parent;
    }

    public class GameObject
    {
        readonly List<Component> components = new();
        public Transform transform = new();
        public HideFlags hideFlags;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Start once before the first Update, then Update, then each coroutine that was waiting before this frame.
        public void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var behaviours = components.OfType<MonoBehaviour>().ToList();
            var waiting = behaviours.SelectMany(b => b.coroutines).ToList();
            foreach (var behaviour in behaviours)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                Call(behaviour, "Update");
            }
            foreach (var coroutine in waiting)
                if (coroutine.owner.coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
                    coroutine.owner.coroutines.Remove(coroutine);
        }

        static void Call(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
    }

    public class Component
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
    }

    public class MonoBehaviour : Component
    {
        internal readonly List<Coroutine> coroutines = new();
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, owner = this };
            if (routine.MoveNext())
                coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => coroutines.Remove(coroutine);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // Degrees, turned about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => About(0, 1, 0, y) * About(1, 0, 0, x) * About(0, 0, 1, z);

        static Quaternion About(float axisX, float axisY, float axisZ, float degrees)
        {
            float half = degrees * MathF.PI / 360f, sin = MathF.Sin(half);
            return new(axisX * sin, axisY * sin, axisZ * sin, MathF.Cos(half));
        }
    }

    public class Rigidbody : Component
    {
        public Quaternion rotation = new(0, 0, 0, 1);

        public void MoveRotation(Quaternion rotation) => this.rotation = rotation;
    }

    public class Mesh
    {
        readonly string[] blendShapeNames;

        public Mesh(params string[] blendShapeNames) => this.blendShapeNames = blendShapeNames;

        public int GetBlendShapeIndex(string blendShapeName) => Array.IndexOf(blendShapeNames, blendShapeName);
    }

    public class SkinnedMeshRenderer : Component
    {
        readonly Dictionary<int, float> weights = new();
        public Mesh sharedMesh;

        public void SetBlendShapeWeight(int index, float value) => weights[index] = value;

        public float GetBlendShapeWeight(int index) => weights.GetValueOrDefault(index);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke() => listeners.ForEach(call => call());
    }
}
