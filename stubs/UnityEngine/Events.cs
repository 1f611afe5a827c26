// Stand-in for the Unity engine's events (UnityEngine.Events): callbacks kept in a list and
// called in order on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract partial class UnityEventBase {
        List<Delegate> calls = new List<Delegate>();
        protected void Add(Delegate d) { if (d != null) calls.Add(d); }
        protected void Remove(Delegate d) { int i = calls.LastIndexOf(d); if (i >= 0) calls.RemoveAt(i); }
        protected Delegate[] Calls() { return calls.ToArray(); }
        public void RemoveAllListeners() { calls.Clear(); }
        // The event of a copied object, without the listeners added at run time.
        internal UnityEventBase Copy() {
            var c = (UnityEventBase)MemberwiseClone();
            c.calls = new List<Delegate>();
            return c;
        }
    }

    public partial class UnityEvent : UnityEventBase {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (UnityAction a in Calls()) a(); }
    }
    public partial class UnityEvent<T0> : UnityEventBase {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Calls()) a(arg0); }
    }
}
