// Stand-in for the Unity engine's player (UnityEngine): Time, Input, Application and PlayerPrefs as the
// scripts call them, and, host-facing, the frame loop that Unity runs and the state a host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step advances deltaTime and the clock by this fixed 1/30 s, unlike Unity, where
        /// deltaTime is the measured length of the last frame.
        /// </summary>
        public const float frameTime = 1f / 30f;

        public static TextWriter output = Console.Out;
        public static bool quitting;
        public static readonly List<GameObject> objects = new List<GameObject>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double due;
            public int frame;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        internal static double clock;
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static int frameCount;
        static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static GameObject pressed;
        static bool wasHeld;

        public static void Log(string line)
        {
            output.WriteLine(line);
        }

        // a new run: the old scene is destroyed, and the clock, input and network start afresh
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            invokes.Clear();
            awoken.Clear();
            started.Clear();
            clock = 0;
            quitting = false;
            Input.held = wasHeld = false;
            pressed = null;
            Input.acceleration = new Vector3();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        // a prefab is an asset, not a scene object: only its copies take part
        public static void MakeAsset(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform)
            {
                MakeAsset(child.gameObject);
            }
        }

        public static void Step()
        {
            Time.deltaTime = frameTime;
            clock += frameTime;
            frameCount++;
            Input.down = Input.held && !wasHeld;
            Input.up = !Input.held && wasHeld;
            wasHeld = Input.held;

            foreach (MonoBehaviour b in Behaviours().Where(b => awoken.Add(b)))
            {
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => awoken.Contains(b) && started.Add(b)))
            {
                Send(b, "Start");
            }
            SendMouseEvents();
            foreach (MonoBehaviour b in Behaviours().Where(started.Contains))
            {
                Send(b, "Update");
            }

            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (routines.Contains(r) && frameCount > r.frame && clock + 1e-6 >= r.due)
                    Resume(r);
            }
            foreach (Invocation i in invokes.ToArray())
            {
                if (invokes.Contains(i) && i.owner.gameObject.activeInHierarchy && clock + 1e-6 >= i.due)
                {
                    if (i.rate > 0f)
                        i.due += i.rate;
                    else
                        invokes.Remove(i);
                    Send(i.owner, i.method);
                }
            }
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static void SendMouseEvents()
        {
            if (Input.down)
            {
                Camera camera = Camera.main;
                RaycastHit hit;
                pressed = camera && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
                SendTo(pressed, "OnMouseDown");
            }
            else if (Input.up)
            {
                SendTo(pressed, "OnMouseUp");
                pressed = null;
            }
            else if (Input.held)
            {
                SendTo(pressed, "OnMouseDrag");
            }
        }

        static void SendTo(GameObject go, string method)
        {
            if (go && go.activeInHierarchy)
                go.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, method));
        }

        // calls a script's message by name, as Unity does; an exception is logged and the game goes on
        internal static void Send(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null)
                Guard(() => m.Invoke(b, null));
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Log(inner.GetType().Name + ": " + inner.Message + " " + inner.StackTrace?.Split('\n')[0].Trim());
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner, routine = routine };
            routines.Add(r);
            Resume(r);
        }

        // runs to the next yield: a WaitForSeconds waits its time, anything else a frame
        static void Resume(Routine r)
        {
            bool more = false;
            Guard(() => more = r.routine.MoveNext());
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.routine.Current as WaitForSeconds;
            r.due = clock + (wait != null ? wait.seconds : 0f);
            r.frame = frameCount;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static bool down, up;

        // set by the host: whether the screen is pressed, where, and the accelerometer
        public static bool held;
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        /// <summary>
        /// Returns held for any button number, unlike Unity, which reports each mouse button
        /// separately; the same holds for the Down and Up checks below.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; }

        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.Log("Open URL: " + url);
        }

        /// <summary>
        /// Only logs the index and returns nothing, unlike Unity, which loads that scene and
        /// returns an AsyncOperation.
        /// </summary>
        public static void LoadLevelAsync(int index)
        {
            Engine.Log("Load scene: " + index);
        }

        public static void Quit()
        {
            if (Engine.quitting)
                return;
            Engine.quitting = true;
            Engine.Behaviours().ForEach(b => Engine.Send(b, "OnApplicationQuit"));
            PlayerPrefs.Save();
            Engine.Log("Quit");
        }
    }

    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        // set by the host: the file that keeps the saved data; setting it loads what was saved there
        public static string path
        {
            get { return file; }
            set
            {
                file = value;
                values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int i;
            return values.ContainsKey(key) && int.TryParse(values[key], out i) ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString();
        }

        public static string GetString(string key)
        {
            return values.ContainsKey(key) ? values[key] : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void Save()
        {
            if (file == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }
    }
}
