// Stand-in for the Unity engine: scripts, their coroutines, and the simulated clock that the
// player loop moves on.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        internal readonly MonoBehaviour owner;
        internal double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                Engine.Coroutines.Remove(this);
                return;
            }
            var wait = routine.Current as WaitForSeconds;
            // Any other yielded value, a Coroutine included, sets no delay here; Unity waits for a
            // yielded coroutine to end.
            resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s here; Unity gives the measured frame time.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }

        internal static double time { get { return Engine.Frame / 60.0; } }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print("log: " + message);
        }

        public static void LogWarning(object message)
        {
            Engine.Print("warning: " + message);
        }

        public static void LogError(object message)
        {
            Engine.Print("error: " + message);
        }
    }
}
