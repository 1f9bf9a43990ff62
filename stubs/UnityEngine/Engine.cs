// Stand-in for the Unity engine: the frame loop, coroutines, time, input, quitting and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int wakeFrame;
            public float wakeTime;
        }

        static List<Routine> s_Routines = new List<Routine>();
        static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();
        static int s_Frame;

        // One frame of 0.02 s.
        public static void Frame()
        {
            foreach (MonoBehaviour m in Scripts())
            {
                // In this stub, Awake waits for the next Frame and is held back while the script
                // is disabled, because Send then returns false. Unity calls Awake as soon as the
                // component is added to an active object, even a disabled one.
                if (!m.m_Awoken && Send(m, "Awake"))
                {
                    m.m_Awoken = true;
                }
            }
            foreach (MonoBehaviour m in Scripts())
            {
                if (!m.m_Started && Send(m, "Start"))
                {
                    m.m_Started = true;
                }
            }
            SendAll("FixedUpdate");
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                // Bodies only move by their velocity; no gravity or collision response is applied,
                // unlike a Unity Rigidbody, which falls under gravity by default.
                body.transform.position += body.velocity * Time.deltaTime;
            }
            Contacts();
            SendAll("Update");
            foreach (Routine r in s_Routines.ToArray())
            {
                // A routine ends here only when its owner is destroyed or its body finishes. Unity
                // also stops coroutines when the owner's object is deactivated.
                if (!r.owner || (s_Frame >= r.wakeFrame && Time.time >= r.wakeTime && !Step(r)))
                {
                    s_Routines.Remove(r);
                }
            }
            Reap();
            Input.s_Before = new HashSet<KeyCode>(Input.s_Held);
            Time.time += Time.deltaTime;
            s_Frame++;
        }

        // Destroys every object, for a new scene.
        public static void Clear()
        {
            foreach (GameObject go in GameObject.s_All)
            {
                go.m_Doomed = true;
            }
            Reap();
            s_Routines.Clear();
            s_Touching.Clear();
            Input.s_Held.Clear();
            Time.time = 0;
            Application.quitRequested = false;
        }

        static List<MonoBehaviour> Scripts()
        {
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.s_All.ToArray())
            {
                scripts.AddRange(go.m_Components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c));
            }
            return scripts;
        }

        static void SendAll(string message, GameObject to = null, Collider other = null)
        {
            foreach (MonoBehaviour m in to == null ? Scripts() : to.m_Components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c))
            {
                if (m.m_Started)
                {
                    Send(m, message, other);
                }
            }
        }

        static bool Send(MonoBehaviour m, string message, params object[] args)
        {
            if (!m.enabled || !m.gameObject.activeInHierarchy)
            {
                return false;
            }
            MethodInfo method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(m, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        // Two enabled colliders, one of them a trigger, that start to overlap.
        static void Contacts()
        {
            Collider[] colliders = Array.FindAll(Object.FindObjectsOfType<Collider>(), c => c.enabled);
            var touching = new HashSet<(Collider, Collider)>();
            var entering = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Pairs are found without checking for a Rigidbody. Unity sends trigger
                    // messages only when at least one of the two colliders has one.
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
                    {
                        touching.Add((a, b));
                        if (!s_Touching.Contains((a, b)) && !s_Touching.Contains((b, a)))
                        {
                            entering.Add((a, b));
                        }
                    }
                }
            }
            s_Touching = touching;
            foreach ((Collider a, Collider b) in entering)
            {
                SendAll("OnTriggerEnter", a.gameObject, b);
                SendAll("OnTriggerEnter", b.gameObject, a);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Step(routine))
            {
                s_Routines.Add(routine);
            }
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            r.wakeFrame = s_Frame + 1;
            r.wakeTime = r.body.Current is WaitForSeconds wait ? Time.time + wait.m_Seconds : 0;
            return true;
        }

        static void Reap()
        {
            foreach (GameObject go in GameObject.s_All.ToArray())
            {
                if (!go.m_Doomed)
                {
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour m && m.m_Awoken)
                    {
                        m.GetType().GetMethod("OnDestroy", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, null);
                    }
                    c.m_Destroyed = true;
                }
                go.m_Destroyed = true;
                GameObject.s_All.Remove(go);
                go.transform.parent?.m_Children.Remove(go.transform);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime
        {
            // Fixed at 0.02 s here; in Unity, deltaTime changes from frame to frame.
            get { return 0.02f; }
        }
    }

    public enum KeyCode
    {
        Space,
        RightArrow,
        Mouse0,
    }

    // The host says what is held and where the mouse is.
    public static class Input
    {
        internal static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Before = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static void Hold(KeyCode key, bool held)
        {
            if (held)
            {
                s_Held.Add(key);
            }
            else
            {
                s_Held.Remove(key);
            }
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Held.Contains(key) && !s_Before.Contains(key);
        }
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[error] " + message);
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }
}
