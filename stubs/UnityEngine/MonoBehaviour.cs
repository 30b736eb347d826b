// Stand-in for the Unity engine's MonoBehaviour: messages (Awake, OnEnable, Start, FixedUpdate, Update,
// OnDisable, OnDestroy) found by reflection and called like the engine does; coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal bool awoken;
        internal bool started;
        bool live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines)
                if (co.owner == this) co.done = true;
        }

        internal void Wake()
        {
            if (destroyed) return;
            if (!awoken)
            {
                awoken = true;
                Send(this, "Awake");
            }
            if (enabled) Enable();
        }

        internal void Enable()
        {
            if (live || destroyed) return;
            live = true;
            Send(this, "OnEnable");
        }

        internal void Disable()
        {
            if (!live) return;
            live = false;
            Send(this, "OnDisable");
        }

        internal void Destroyed()
        {
            if (destroyed) return;
            Disable();
            if (awoken) Send(this, "OnDestroy");
            StopAllCoroutines();
        }

        internal void RunStart()
        {
            started = true;
            if (Send(this, "Start") is IEnumerator routine) StartCoroutine(routine);
        }

        // Calls a message if the behaviour's class (or a base class) declares it; an exception is
        // logged and the frame goes on, as in the engine.
        internal static object Send(MonoBehaviour target, string message)
        {
            MethodInfo method = Find(target.GetType(), message);
            if (method == null) return null;
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        static MethodInfo Find(Type type, string message)
        {
            if (!messages.TryGetValue(type, out Dictionary<string, MethodInfo> byName))
                messages[type] = byName = new Dictionary<string, MethodInfo>();
            if (byName.TryGetValue(message, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return byName[message] = found;
        }
    }
}
