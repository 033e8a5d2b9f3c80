// Stand-in for the engine's UnityEngine.Events: actions and events holding a list of listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> _calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { _calls.Add(call); }
        public void RemoveListener(UnityAction call) { _calls.Remove(call); }
        public void Invoke() { foreach (var c in _calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { _calls.Remove(call); }
        public void Invoke(T0 arg0) { foreach (var c in _calls.ToArray()) c(arg0); }
    }
}
