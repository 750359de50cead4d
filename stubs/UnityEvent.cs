// Stand-in for Unity's UnityEvent.
namespace UnityEngine.Events;

/// <summary>
/// Keeps listeners as System.Action instead of Unity's UnityAction, calling them in the order they
/// were added.
/// </summary>
public class UnityEvent
{
    readonly List<Action> listeners = new();

    public void AddListener(Action call) => listeners.Add(call);

    public void Invoke() => listeners.ForEach(call => call());
}
