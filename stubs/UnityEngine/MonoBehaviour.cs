// Stand-in for UnityEngine.MonoBehaviour and its coroutines, yield instructions and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Runs coroutines and delayed invokes against the Engine's frame clock: StartCoroutine steps a
    /// routine at once to its first yield, keeps yielded nested enumerators on a stack, and Ready
    /// lets the Engine resume a routine in the phase that matches what it waits on.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double at; public float repeat; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.MoveNext();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in Engine.coroutines.Where(c => c.owner == this && c.Contains(routine))) co.done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var co in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this))) co.done = true;
        }

        public void Invoke(string methodName, float time)
            => Engine.invokes.Add(new Invocation { owner = this, method = methodName, at = Time.timeAsDouble + time });
        public void InvokeRepeating(string methodName, float time, float repeatRate)
            => Engine.invokes.Add(new Invocation { owner = this, method = methodName, at = Time.timeAsDouble + time, repeat = repeatRate });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.owner == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Unlike Unity, where WaitForSecondsRealtime derives from CustomYieldInstruction and can be
    /// stepped as an enumerator, this stub makes it a plain YieldInstruction that only the
    /// coroutine runner reads.
    /// </summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitingOn;
        double waitUntilTime;
        int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Contains(IEnumerator e) => stack.Contains(e);

        internal bool Ready(Engine.CoroutineWait phase)
        {
            switch (waitingOn)
            {
                case null: return phase == Engine.CoroutineWait.Frame && Engine.frameCount >= resumeFrame;
                case WaitForSeconds _: return phase == Engine.CoroutineWait.Frame && Time.timeAsDouble + 1e-5 >= waitUntilTime;
                case WaitForSecondsRealtime _: return phase == Engine.CoroutineWait.Frame && Time.unscaledTimeAsDouble + 1e-5 >= waitUntilTime;
                case WaitForEndOfFrame _: return phase == Engine.CoroutineWait.EndOfFrame;
                case WaitForFixedUpdate _: return phase == Engine.CoroutineWait.FixedUpdate;
                case Coroutine c: return phase == Engine.CoroutineWait.Frame && c.done;
                case CustomYieldInstruction y: return phase == Engine.CoroutineWait.Frame && !y.keepWaiting;
                // Unlike Unity, which waits for an AsyncOperation to finish, this stub resumes any
                // other yielded object, an AsyncOperation included, on the next frame.
                default: return phase == Engine.CoroutineWait.Frame && Engine.frameCount >= resumeFrame;
            }
        }

        internal void MoveNext()
        {
            while (!done && stack.Count > 0)
            {
                bool more;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); done = true; break; }
                if (done) break;
                if (!more) { stack.Pop(); continue; }
                var current = stack.Peek().Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction)) { stack.Push(nested); continue; }
                waitingOn = current;
                resumeFrame = Engine.frameCount + 1;
                if (current is WaitForSeconds w) waitUntilTime = Time.timeAsDouble + w.seconds;
                if (current is WaitForSecondsRealtime r) waitUntilTime = Time.unscaledTimeAsDouble + r.seconds;
                return;
            }
            done = true;
        }
    }
}
