// Stand-in for the Unity engine: only the members the mod and its host call.
// GameObject.Frame plays one engine frame for the behaviours on that object.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None, HideAndDontSave }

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
        internal readonly List<IEnumerator> coroutines = new();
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
            var waiting = coroutines.ToList();
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.started)
                    Call(behaviour, "Start");
                behaviour.started = true;
                Call(behaviour, "Update");
            }
            foreach (var routine in waiting)
                if (coroutines.Contains(routine) && !routine.MoveNext())
                    coroutines.Remove(routine);
        }

        static void Call(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
    }

    public class Component
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Coroutine(IEnumerator routine)
    {
        internal IEnumerator routine = routine;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                gameObject.coroutines.Add(routine);
            return new Coroutine(routine);
        }

        public void StopCoroutine(Coroutine coroutine) => gameObject.coroutines.Remove(coroutine.routine);
    }

    public struct Quaternion(float x, float y, float z, float w)
    {
        public float x = x, y = y, z = z, w = w;

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // Degrees, turned about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(0, Sin(y), 0, Cos(y)) * new Quaternion(Sin(x), 0, 0, Cos(x)) * new Quaternion(0, 0, Sin(z), Cos(z));

        static float Sin(float degrees) => MathF.Sin(degrees * MathF.PI / 360);
        static float Cos(float degrees) => MathF.Cos(degrees * MathF.PI / 360);
    }

    public class Rigidbody : Component
    {
        public Quaternion rotation = new(0, 0, 0, 1);

        public void MoveRotation(Quaternion rotation) => this.rotation = rotation;
    }

    public class Mesh(params string[] blendShapeNames)
    {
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
