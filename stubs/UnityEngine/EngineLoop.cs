// Stand-in for the Unity player loop: behaviour life cycle (Awake, Start, Update, OnDestroy),
// coroutines and Time. Nothing runs by itself: the host (or a test) advances frames with RunFrame
// or Run, and Time moves only by the frames run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FRAME_TIME = 1f / 60f;

        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Action> _posted = new List<Action>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Runs one frame of the given length: actions posted before it, Start for new behaviours,
        /// Update, then the coroutines that are due.
        /// </summary>
        public static void RunFrame(float deltaTime = FRAME_TIME)
        {
            Time.Advance(deltaTime);

            Action[] posted;
            lock (_posted)
            {
                posted = _posted.ToArray();
                _posted.Clear();
            }
            foreach (Action action in posted)
            {
                action();
            }

            foreach (MonoBehaviour behaviour in _behaviours.ToArray())
            {
                if (IsRunning(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Invoke(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in _behaviours.ToArray())
            {
                if (IsRunning(behaviour) && behaviour.started)
                {
                    Invoke(behaviour, "Update");
                }
            }
            foreach (Coroutine routine in _coroutines.ToArray())
            {
                if (!routine.done && routine.IsDue())
                {
                    Step(routine);
                }
            }
            _coroutines.RemoveAll(routine => routine.done);
        }

        /// <summary>
        /// Runs frames of FRAME_TIME until the given seconds have passed.
        /// </summary>
        public static void Run(float seconds)
        {
            for (float passed = 0; passed < seconds - 0.0001f; passed += FRAME_TIME)
            {
                RunFrame(FRAME_TIME);
            }
        }

        /// <summary>
        /// Queues work for the start of the next frame, the way SDK callbacks reach the main thread;
        /// safe from any thread.
        /// </summary>
        public static void Post(Action action)
        {
            lock (_posted)
            {
                _posted.Add(action);
            }
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            _behaviours.Add(behaviour);
            Invoke(behaviour, "Awake");
        }

        internal static void Unregister(MonoBehaviour behaviour)
        {
            if (_behaviours.Remove(behaviour))
            {
                foreach (Coroutine routine in _coroutines)
                {
                    if (routine.owner == behaviour)
                    {
                        routine.done = true;
                    }
                }
                Invoke(behaviour, "OnDestroy");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        private static void Step(Coroutine routine)
        {
            if (!routine.routine.MoveNext())
            {
                routine.done = true;
                return;
            }
            object current = routine.routine.Current;
            WaitForSeconds wait = current as WaitForSeconds;
            WaitForSecondsRealtime waitRealtime = current as WaitForSecondsRealtime;
            if (wait != null)
            {
                routine.resumeAt = Time.time + wait.seconds;
            }
            else if (waitRealtime != null)
            {
                routine.resumeAt = Time.realtimeSinceStartup + waitRealtime.seconds;
            }
            else
            {
                // Any other yielded value, including a nested Coroutine, resumes on the next frame
                // here; Unity would wait for a yielded Coroutine to finish.
                routine.resumeFrame = Time.frameCount + 1;
            }
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static void Invoke(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method;
            string key = behaviour.GetType().FullName + "." + methodName;
            if (!_methods.TryGetValue(key, out method))
            {
                for (Type type = behaviour.GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                _methods[key] = method;
            }
            if (method != null)
            {
                method.Invoke(behaviour, null);
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal float resumeAt = -1;
        internal int resumeFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool IsDue()
        {
            if (resumeAt >= 0)
            {
                // Both kinds of wait are checked against realtimeSinceStartup. This matches only
                // because Time.time and realtimeSinceStartup grow together here.
                if (Time.realtimeSinceStartup + 0.00001f < resumeAt)
                {
                    return false;
                }
                resumeAt = -1;
                return true;
            }
            return Time.frameCount >= resumeFrame;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float realtimeSinceStartup { get; private set; }

        public static float unscaledTime
        {
            get { return realtimeSinceStartup; }
        }

        public static int frameCount { get; private set; }

        internal static void Advance(float seconds)
        {
            frameCount++;
            deltaTime = seconds;
            // There is no timeScale and no wall clock here, so time and realtimeSinceStartup
            // always grow by the same frame steps. In Unity, realtimeSinceStartup follows real
            // elapsed time.
            time += seconds;
            realtimeSinceStartup += seconds;
        }
    }
}
