// Stand-in for the Unity engine's player loop, not Unity's code, and host side: the host builds a
// scene's objects in code, registers it by name, and calls Frame once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The scenes in the build settings, each a builder of its objects.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string activeScene, nextScene;
        public static bool quitting;
        public static int frameCount;
        static float fixedTime;
        static readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public bool realtime;
            public float until;
        }

        public static void Log(string line) => Console.WriteLine(line);

        /// <summary>One frame of 0.02 s of real time and 0.02 x timeScale of game time, in Unity's order.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.realtimeSinceStartup += 0.02f;
            Time.time += 0.02f * Time.timeScale;
            foreach (var b in Live().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            for (fixedTime += 0.02f * Time.timeScale; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
            {
                Call("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Call("Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frameCount && (r.realtime ? Time.realtimeSinceStartup : Time.time) >= r.until - 1e-4f) Resume(r);
            }
            Call("LateUpdate");
            Input.pressed.Clear();
            Input.mousePressed = false;
            if (nextScene == null) return;
            objects.Clear();
            routines.Clear();
            Physics2D.touching.Clear();
            activeScene = nextScene;
            nextScene = null;
            Log("scene " + activeScene + " loaded");
            scenes[activeScene]();
        }

        static List<MonoBehaviour> Live() => objects.ToList().SelectMany(o => o.components.ToList()).OfType<MonoBehaviour>().Where(b => b.Live).ToList();

        static void Call(string message)
        {
            foreach (var b in Live().Where(b => b.started)) Send(b, message);
        }

        /// <summary>Calls the method of that name, private too, on an enabled behaviour of an active object.</summary>
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (b.Live)
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Send(GameObject o, string message, object arg)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
        }

        /// <summary>Runs the routine up to its first yield, then after Update on the frames it waits for.</summary>
        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            var wait = r.body.Current as WaitForSeconds;
            r.frame = frameCount;
            r.realtime = wait is WaitForSecondsRealtime;
            r.until = (r.realtime ? Time.realtimeSinceStartup : Time.time) + (wait?.seconds ?? 0f);
        }
    }
}
