// Stand-in for the Unity engine's player loop, clock and input (the engine can't be had here). The
// host (the example, the tests) plays each frame with Engine.PlayFrame, and sets the mouse with
// Input.mousePosition and the keys with Engine.KeyDown and Engine.KeyUp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public int Frame;
            public float ResumeAt;
        }

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<Routine> s_routines = new List<Routine>();
        private static int s_frame;

        // One frame: the clock moves on, Start then Update run on the enabled components of active
        // objects, due coroutines resume, then those waiting for the end of the frame.
        public static void PlayFrame(float realDelta)
        {
            s_frame++;
            Time.deltaTime = realDelta * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += realDelta;
            Input.BeginFrame();
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component component in go.m_components)
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.enabled) running.Add(behaviour);
                }
            }
            foreach (MonoBehaviour behaviour in running)
            {
                if (!behaviour.m_started && behaviour && behaviour.enabled)
                {
                    behaviour.m_started = true;
                    Send(behaviour, "Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in running)
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update", null);
            }
            Resume(false);
            Resume(true);
            Input.EndFrame();
        }

        // The key goes down, or up, in the next frame.
        public static void KeyDown(KeyCode key)
        {
            Input.s_nextDown.Add(key);
        }

        public static void KeyUp(KeyCode key)
        {
            Input.s_nextUp.Add(key);
        }

        // Destroys every object of the scene and its coroutines, and sets timeScale back to 1.
        public static void Clear()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                Object.DestroyImmediate(go);
            }
            s_routines.Clear();
            Time.timeScale = 1f;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { Owner = owner, Body = body });
        }

        private static void Step(Routine routine)
        {
            if (!routine.Body.MoveNext()) return;
            routine.Frame = s_frame;
            WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
            routine.ResumeAt = wait != null ? Time.time + wait.m_seconds : 0f;
            s_routines.Add(routine);
        }

        private static void Resume(bool endOfFrame)
        {
            foreach (Routine routine in s_routines.ToArray())
            {
                if ((routine.Body.Current is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && (routine.Frame == s_frame || Time.time < routine.ResumeAt)) continue;
                s_routines.Remove(routine);
                if (routine.Owner) Step(routine);
            }
        }

        // Calls the named method, public or not, of the object's class or a base class, with the
        // value when it takes one; false when there is none.
        internal static bool Send(object target, string methodName, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != methodName || method.GetParameters().Length > 1) continue;
                    try
                    {
                        method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return true;
                }
            }
            return false;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        internal static float time;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_nextDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_nextUp = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();

        // Set by the host, in pixels.
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }

        internal static void BeginFrame()
        {
            s_down.UnionWith(s_nextDown);
            s_up.UnionWith(s_nextUp);
            s_nextDown.Clear();
            s_nextUp.Clear();
        }

        internal static void EndFrame()
        {
            s_down.Clear();
            s_up.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public class WaitForSeconds
    {
        internal readonly float m_seconds;

        // Scaled game time.
        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public class WaitForEndOfFrame { }
}
