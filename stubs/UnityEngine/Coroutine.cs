// Stand-in for the Unity engine's coroutines: Coroutine, YieldInstruction and the waits WaitForSeconds, WaitUntil.
// A coroutine resumes in Engine.Step: after null on the next frame, after WaitForSeconds once that much
// game time has passed, after WaitUntil once the condition holds; a yielded IEnumerator runs nested and
// a yielded Coroutine is waited for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        bool waiting;
        object waitingOn;
        int yieldFrame;
        double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        bool Ready()
        {
            if (Time.frameCount <= yieldFrame) return false;
            switch (waitingOn)
            {
                case WaitForSeconds _: return Engine.time >= resumeAt;
                case WaitUntil w: return w.predicate();
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        // Runs the routine until its next wait that is not yet over, or its end.
        internal void Advance()
        {
            while (!done)
            {
                if (owner.destroyed) { done = true; return; }
                if (waiting)
                {
                    if (!Ready()) return;
                    waiting = false;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                waiting = true;
                waitingOn = current;
                yieldFrame = Time.frameCount;
                if (current is WaitForSeconds s) resumeAt = Engine.time + s.seconds;
                return;
            }
        }
    }
}
