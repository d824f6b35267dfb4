// Stand-in for the Unity player's inner loop: the simulated clock, the scene roots, the lifecycle
// calls (Awake, Start, Update, OnDestroy, OnApplicationQuit, called by name, private ones too), Invoke,
// coroutines, per-frame tasks and timers (used by the DOTween and UniRx stand-ins), deferred Destroy
// and scene loading. An exception from a script callback is logged as an error and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        private class Timer
        {
            public double Due, Interval;
            public Action Action;
            public object Owner;
            public string Method;
            public bool Cancelled;
        }

        public static readonly List<GameObject> Roots = new List<GameObject>();
        public static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Timer> timers = new List<Timer>();
        private static readonly List<Func<bool>> frameTasks = new List<Func<bool>>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly object gate = new object();
        public static Action PendingSceneLoad;
        public static bool Quitting;

        public static double Now;
        public static int FrameCount;
        /// <summary>
        /// Every frame advances the clock by exactly this step, unlike Unity, whose frame time
        /// varies. So WaitForSeconds(1) or an Invoke of one second resumes exactly 30 frames later
        /// here.
        /// </summary>
        public const float DeltaTime = 1f / 30f;
        private const double Step = 1.0 / 30.0;

        public static bool IsGameScript(Type type) => type.Assembly != typeof(Engine).Assembly;

        /// <summary>Runs a script callback; an exception is logged and the frame goes on.</summary>
        public static void Safe(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        public static bool CallByName(object target, string method)
        {
            for (Type t = target.GetType(); t != null && IsGameScript(t); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (m == null) continue;
                Safe(() =>
                {
                    object result = m.Invoke(target, null);
                    // Any method called this way that returns an IEnumerator becomes a coroutine,
                    // Update included. Unity reports an error instead of running Update as a
                    // coroutine.
                    if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
                });
                return true;
            }
            return false;
        }

        public static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            CallByName(mb, "Awake");
        }

        /// <summary>An object became active in the hierarchy: its scripts, and those below, wake.</summary>
        public static void Activated(GameObject go)
        {
            foreach (GameObject g in go.SelfAndDescendants().ToList())
            {
                if (!g.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed) Awake(mb);
            }
        }

        public static object Schedule(float delay, Action action, object owner, float interval = -1)
        {
            var t = new Timer { Due = Now + delay, Interval = interval, Action = action, Owner = owner };
            lock (gate) timers.Add(t);
            return t;
        }

        public static void Cancel(object handle)
        {
            if (handle is Timer t) t.Cancelled = true;
        }

        public static void EveryFrame(Func<bool> task)
        {
            lock (gate) frameTasks.Add(task);
        }

        public static void ScheduleInvoke(MonoBehaviour mb, string method, float delay, float repeat)
        {
            var t = new Timer { Due = Now + delay, Interval = repeat, Owner = mb, Method = method };
            t.Action = () => CallByName(mb, method);
            lock (gate) timers.Add(t);
        }

        public static void CancelInvokes(MonoBehaviour mb, string method)
        {
            lock (gate)
                foreach (Timer t in timers)
                    if (t.Owner == (object)mb && t.Method != null && (method == null || t.Method == method)) t.Cancelled = true;
        }

        public static bool IsInvoking(MonoBehaviour mb, string method)
        {
            lock (gate)
                return timers.Any(t => !t.Cancelled && t.Owner == (object)mb && t.Method != null && (method == null || t.Method == method));
        }

        /// <summary>Advances a coroutine to its next yield; null waits a frame, WaitForSeconds waits on the clock.</summary>
        public static void StepCoroutine(MonoBehaviour owner, Coroutine co)
        {
            if (co.stopped || owner.destroyed) return;
            if (!owner.gameObject.activeInHierarchy)
            {
                owner.coroutines.Remove(co);
                return;
            }
            bool more = false;
            Safe(() => more = co.routine.MoveNext());
            if (!more)
            {
                owner.coroutines.Remove(co);
                return;
            }
            object y = co.routine.Current;
            if (y is WaitForSeconds w) Schedule(w.seconds, () => StepCoroutine(owner, co), owner);
            else if (y is CustomYieldInstruction c)
                EveryFrame(() =>
                {
                    if (c.keepWaiting) return true;
                    StepCoroutine(owner, co);
                    return false;
                });
            else if (y is IEnumerator nested)
            {
                // A nested IEnumerator is stepped once per frame and whatever it yields is
                // ignored. Unity runs it as a coroutine of its own, but here a WaitForSeconds
                // inside it waits only one frame.
                EveryFrame(() =>
                {
                    bool going = false;
                    Safe(() => going = nested.MoveNext());
                    if (going) return true;
                    StepCoroutine(owner, co);
                    return false;
                });
            }
            else EveryFrame(() =>
            {
                StepCoroutine(owner, co);
                return false;
            });
        }

        public static void OnDestroyed(GameObject go, Action action)
        {
            if (go.destroyed) Safe(action);
            else go.onDestroyed.Add(action);
        }

        public static void QueueDestroy(Object obj)
        {
            lock (gate)
                if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        /// <summary>One frame: Start, Update, timers and per-frame tasks, then Destroy and scene loads.</summary>
        public static void Frame()
        {
            Now = ++FrameCount * Step;

            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour mb in Behaviours.ToList())
                {
                    if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    again = true;
                    CallByName(mb, "Start");
                }
            }

            // This loop never calls OnEnable, OnDisable, FixedUpdate or LateUpdate, all of which
            // Unity calls. Only Awake, Start, Update, OnDestroy and OnApplicationQuit are called.
            foreach (MonoBehaviour mb in Behaviours.ToList())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) CallByName(mb, "Update");

            RunTimers();

            List<Func<bool>> tasks;
            lock (gate)
            {
                tasks = frameTasks.ToList();
                frameTasks.Clear();
            }
            var keep = new List<Func<bool>>();
            foreach (Func<bool> task in tasks)
            {
                bool going = false;
                Safe(() => going = task());
                if (going) keep.Add(task);
            }
            lock (gate) frameTasks.InsertRange(0, keep);

            Input.EndFrame();
            FlushDestroy();

            if (PendingSceneLoad != null)
            {
                Action load = PendingSceneLoad;
                PendingSceneLoad = null;
                load();
            }
        }

        private static void RunTimers()
        {
            while (true)
            {
                Timer next;
                lock (gate)
                {
                    timers.RemoveAll(t => t.Cancelled || (t.Owner is Object o && o.destroyed));
                    next = timers.Where(t => t.Due <= Now + 1e-6).OrderBy(t => t.Due).FirstOrDefault();
                    if (next == null) return;
                    if (next.Interval > 0) next.Due += next.Interval;
                    else timers.Remove(next);
                }
                Safe(next.Action);
            }
        }

        public static void FlushDestroy()
        {
            List<Object> queue;
            lock (gate)
            {
                queue = destroyQueue.ToList();
                destroyQueue.Clear();
            }
            foreach (Object obj in queue) DestroyNow(obj);
        }

        public static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.SelfAndDescendants().ToList())
                {
                    foreach (Component c in g.components.ToList()) DestroyComponent(c);
                    g.destroyed = true;
                    foreach (Action a in g.onDestroyed) Safe(a);
                }
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                Roots.Remove(go);
            }
            else if (obj is Component comp && !(comp is Transform))
            {
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) CallByName(mb, "OnDestroy");
                Behaviours.Remove(mb);
                mb.StopAllCoroutines();
            }
            c.destroyed = true;
        }

        /// <summary>Destroys every scene object that was not kept with DontDestroyOnLoad.</summary>
        public static void ClearScene()
        {
            foreach (GameObject root in Roots.ToList())
                if (!root.keepOnLoad) DestroyNow(root);
        }

        public static void Quit()
        {
            if (Quitting) return;
            Quitting = true;
            Debug.Log("[player] quit");
            foreach (MonoBehaviour mb in Behaviours.ToList())
                if (!mb.destroyed) CallByName(mb, "OnApplicationQuit");
        }
    }
}
