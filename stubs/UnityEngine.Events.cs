// Stand-in for Unity's events: only the members this project calls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events;

public delegate void UnityAction();

public class UnityEvent
{
    readonly List<UnityAction> listeners = new List<UnityAction>();
    public void AddListener(UnityAction call) { listeners.Add(call); }
    public void RemoveListener(UnityAction call) { listeners.Remove(call); }
    public void Invoke() { listeners.ToList().ForEach(call => call()); }
}
