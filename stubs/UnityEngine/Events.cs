// Stand-in for UnityEngine.Events: UnityEvent and UnityEvent<T0> with runtime listeners and the
// persistent ones that a scene or prefab sets (UnityEditor.Events.UnityEventTools adds those).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> persistent = new List<Delegate>();
        internal List<Delegate> runtime = new List<Delegate>();

        public int GetPersistentEventCount()
        {
            return persistent.Count;
        }

        /// <summary>
        /// Persistent listeners first, then runtime ones; a listener on a destroyed object is
        /// skipped.
        /// </summary>
        protected IEnumerable<Delegate> Calls()
        {
            var all = new List<Delegate>(persistent);
            all.AddRange(runtime);
            foreach (Delegate d in all)
                if (!(d.Target is Object o) || o)
                    yield return d;
        }

        /// <summary>
        /// A copy for Instantiate: persistent listeners only, re-targeted by map.
        /// </summary>
        internal UnityEventBase CopyPersistent(Dictionary<Object, Object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate d in persistent)
                copy.persistent.Add(Serializer.Retarget(d, map));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            runtime.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            runtime.Remove(call);
        }

        public void Invoke()
        {
            foreach (Delegate d in Calls())
                ((UnityAction)d)();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            runtime.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            runtime.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Calls())
                ((UnityAction<T0>)d)(arg0);
        }
    }
}
