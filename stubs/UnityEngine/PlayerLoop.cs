// Stand-in for the Unity engine's player loop: the host advances frames with PlayerLoop.Step and
// raises application events; scripts' messages are found by reflection, private ones included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Unity.Entities.ComponentSystem> systems;
        static readonly List<Func<bool>> hooks = new List<Func<bool>>();

        /// <summary>For the other stand-ins: runs the hook every frame after Update until it
        /// answers false.</summary>
        public static void EveryFrame(Func<bool> hook) { hooks.Add(hook); }

        /// <summary>For the other stand-ins: runs the action on the next frame.</summary>
        public static void NextFrame(Action action) { hooks.Add(() => { action(); return false; }); }

        internal static void Call(object target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return;
            var ps = m.GetParameters();
            object result = m.Invoke(target, ps.Length == 0 ? null : new[] { arg });
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            return methods[(type, name)] = m;
        }

        static List<Behaviour> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
        }

        static bool Runs(Behaviour b)
        {
            return b && b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>One frame: Start for new scripts, Update, coroutines, LateUpdate, systems.</summary>
        public static void Step(float deltaTime)
        {
            // FixedUpdate runs exactly once per Step here, whatever the frame length. Unity runs
            // it on its own fixed timestep, zero or more times a frame.
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var b in Live())
            {
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            var live = Live().Where(b => b.started).ToList();
            foreach (var b in live) if (Runs(b)) Call(b, "FixedUpdate");
            foreach (var b in live) if (Runs(b)) Call(b, "Update");
            foreach (var mb in live.OfType<MonoBehaviour>())
            {
                foreach (var co in mb.coroutines.ToList())
                {
                    if (Runs(mb) && mb.coroutines.Contains(co) && Ready(co) && !Advance(co)) mb.coroutines.Remove(co);
                }
            }
            foreach (var hook in hooks.ToList()) if (!hook()) hooks.Remove(hook);
            foreach (var b in live) if (Runs(b)) Call(b, "LateUpdate");
            if (systems == null)
            {
                systems = typeof(PlayerLoop).Assembly.GetTypes()
                    .Where(t => t.IsSubclassOf(typeof(Unity.Entities.ComponentSystem)) && !t.IsAbstract)
                    .Select(t => (Unity.Entities.ComponentSystem)Activator.CreateInstance(t)).ToList();
            }
            foreach (var s in systems) s.Update();
            Input.EndFrame();
        }

        /// <summary>Runs frames of the given length for the given time.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
        }

        static bool Ready(Coroutine co)
        {
            if (co.waiting is WaitForSeconds) return Time.time >= co.resumeAt;
            if (co.waiting is WWW www) return www.isDone;
            return true;
        }

        /// <summary>Moves a coroutine to its next yield; false once it has ended.</summary>
        internal static bool Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    continue;
                }
                co.waiting = top.Current;
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (top.Current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return true;
            }
            return false;
        }

        public static void Quit()
        {
            foreach (var b in Live()) Call(b, "OnApplicationQuit");
        }

        public static void Pause(bool paused)
        {
            foreach (var b in Live()) Call(b, "OnApplicationPause", paused);
        }

        /// <summary>Removes every object, as a new run of the program starts with none.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            systems = null;
            hooks.Clear();
            Time.time = 0;
            Input.Clear();
        }
    }
}
