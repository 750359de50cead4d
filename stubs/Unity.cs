// Stand-in for the Unity engine: the members the mod and its host call; GameObject.Frame plays a frame.
using System.Collections;
using System.Reflection;
using Numerics = System.Numerics.Quaternion;

namespace UnityEngine;

public enum HideFlags { None, HideAndDontSave }

public static class Time { public static float deltaTime; }

public static class Debug { public static void LogWarning(object message) => Console.WriteLine(message); }

public class Transform { public Transform parent; }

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
        // Only Awake runs here; Unity would also call OnEnable on an active object.
        Call(component, "Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // Start once, Update, then the coroutines already waiting.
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

public class Coroutine(IEnumerator routine) { internal IEnumerator routine = routine; }

public class MonoBehaviour : Component
{
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        // Later steps advance once per Frame whatever the routine yields, so a yielded wait such
        // as WaitForSeconds lasts one frame here, while Unity honours it.
        if (routine.MoveNext())
            gameObject.coroutines.Add(routine);
        return new Coroutine(routine);
    }

    public void StopCoroutine(Coroutine coroutine) => gameObject.coroutines.Remove(coroutine.routine);
}

public struct Quaternion(Numerics value)
{
    public Numerics value = value;

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.value * b.value);

    public static Quaternion Euler(float x, float y, float z) => new(Numerics.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians));

    const float Radians = MathF.PI / 180;
}

public class Rigidbody : Component
{
    public Quaternion rotation = new(Numerics.Identity);

    /// <summary>
    /// Sets the rotation at once, where Unity moves the body during the next physics step.
    /// </summary>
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
