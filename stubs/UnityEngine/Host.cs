// Stand-in for the Unity engine: the host side, used by the example and the tests, never by the
// game's code. It loads scenes through registered builders, runs frames in real time, feeds typed
// input (presses, slider values, swipes, keys) and lists what the last frame showed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        public class Control
        {
            public string Kind;
            public string Caption;
            public Rect Position;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
        }

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static bool loading;
        internal static int? pendingScene;

        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Queue<Touch[]> touchQueue = new Queue<Touch[]>();
        static double lastFrame;
        static string press;
        static int pressNth;
        static bool pressTaken;
        static int? slideNth;
        static float slideValue;
        static int sliders;
        static HashSet<string> lastFrameLines = new HashSet<string>();
        static HashSet<string> frameLines = new HashSet<string>();

        // Every line the game wrote, and the GUI controls of the last frame in draw order.
        public static readonly List<string> Lines = new List<string>();
        public static readonly List<Control> Controls = new List<Control>();

        public static void RegisterScene(int index, Action build)
        {
            scenes[index] = build;
        }

        // A fresh start on the saved data in folder: preferences read back, time at zero.
        public static void SetDataFolder(string folder)
        {
            Directory.CreateDirectory(folder);
            Application.persistentDataPath = folder;
            PlayerPrefs.Load();
            Time.time = 0;
            Time.timeScale = 1;
            Input.touches = new Touch[0];
            Lines.Clear();
        }

        public static void LoadScene(int index)
        {
            foreach (var gameObject in objects)
                gameObject.destroyed = true;
            foreach (var component in components)
                component.destroyed = true;
            objects.Clear();
            components = new List<Component>();
            routines.Clear();
            timers.Clear();
            Controls.Clear();

            loading = true;
            try
            {
                scenes[index]();
            }
            finally
            {
                loading = false;
            }

            foreach (var component in components.ToArray())
            {
                if (!component.destroyed && component.gameObject.activeInHierarchy)
                    Wake(component);
            }
        }

        // Pending Starts, Update, coroutines, Invoke timers, then OnGUI, each in creation order.
        public static void Frame()
        {
            var now = clock.Elapsed.TotalSeconds;
            var realDelta = lastFrame == 0 ? 1 / 30.0 : Math.Min(now - lastFrame, 1 / 3.0);
            lastFrame = now;
            Time.deltaTime = (float)realDelta * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.touches = touchQueue.Count > 0 ? touchQueue.Dequeue() : new Touch[0];
            Controls.Clear();
            sliders = 0;

            components = components.Where(c => !c.destroyed).ToList();
            var behaviours = components.OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => IsLive(b) && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // Unity also calls FixedUpdate and LateUpdate every frame; this loop calls neither.
            foreach (var behaviour in behaviours.Where(b => IsLive(b) && b.started))
                Call(behaviour, "Update");

            foreach (var routine in routines.ToArray())
            {
                if (!(routine.body.Current is WaitForEndOfFrame) && Time.time >= routine.until)
                    Step(routine);
            }
            foreach (var timer in timers.ToArray().Where(t => Time.time >= t.due))
            {
                timers.Remove(timer);
                if (IsLive(timer.owner))
                    Call(timer.owner, timer.method);
            }

            foreach (var behaviour in behaviours.Where(b => IsLive(b) && b.started))
            {
                GUI.Reset();
                Call(behaviour, "OnGUI");
            }

            foreach (var routine in routines.Where(r => r.body.Current is WaitForEndOfFrame).ToArray())
                Step(routine);

            lastFrameLines = frameLines;
            frameLines = new HashSet<string>();
            if (pendingScene != null)
            {
                var scene = pendingScene.Value;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        // Frames at about 30 a second, paced in real time.
        public static void Wait(float seconds)
        {
            var end = clock.Elapsed.TotalSeconds + seconds;
            do
            {
                Frame();
                Thread.Sleep(33);
            } while (clock.Elapsed.TotalSeconds < end);
        }

        // Runs frames until a button with that caption (the nth one drawn in a frame) takes the
        // press, then one more; false when no such button was drawn.
        public static bool Press(string caption, int nth = 1)
        {
            press = caption;
            pressNth = nth;
            pressTaken = false;
            for (var i = 0; i < 30 && !pressTaken; i++)
                Frame();
            press = null;
            if (pressTaken)
                Frame();
            return pressTaken;
        }

        // The nth slider drawn in the next frame returns value.
        public static void Slide(int nth, float value)
        {
            slideNth = nth;
            slideValue = value;
            Frame();
            slideNth = null;
        }

        // One touch over three frames: it begins at the screen's centre and ends 40% of the
        // screen's width to the left or right.
        public static void Swipe(bool left)
        {
            var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            var step = new Vector2((left ? -0.2f : 0.2f) * Screen.width, 0);
            touchQueue.Enqueue(new[] { new Touch { position = start, phase = TouchPhase.Began } });
            touchQueue.Enqueue(new[] { new Touch { position = start + step, deltaPosition = step, phase = TouchPhase.Moved } });
            touchQueue.Enqueue(new[] { new Touch { position = start + step + step, deltaPosition = step, phase = TouchPhase.Ended } });
            for (var i = 0; i < 4; i++)
            {
                Frame();
                Thread.Sleep(33);
            }
        }

        // GetKeyDown answers true for one frame.
        public static void Key(KeyCode key)
        {
            Input.keys.Add(key);
            Frame();
            Input.keys.Clear();
        }

        // The last frame's GUI controls, then active GUITexts and GUITextures, enabled cameras,
        // the skybox and the music.
        public static List<string> Listing()
        {
            var lines = Controls.Select(c => c.Kind + ": " + c.Caption).ToList();
            var live = components.Where(c => !c.destroyed && c.gameObject.activeInHierarchy).ToList();
            lines.AddRange(live.OfType<GUIText>().Where(t => t.enabled).Select(t => "text: " + t.text));
            lines.AddRange(live.OfType<GUITexture>().Where(t => t.enabled).Select(t => "guitexture: " + (t.texture != null ? t.texture.name : "none")));
            lines.AddRange(live.OfType<Camera>().Where(c => c.enabled).Select(c => "camera: " + c.gameObject.name));
            lines.Add("skybox: " + (RenderSettings.skybox != null ? RenderSettings.skybox.name : "none"));
            lines.AddRange(live.OfType<AudioSource>().Where(s => s.isPlaying && s.loop && s.clip != null).Select(s => "music: " + s.clip.name));
            return lines;
        }

        // Active objects whose name starts with prefix, with their world positions.
        public static List<string> Objects(string prefix)
        {
            return objects.Where(o => o.activeInHierarchy && o.name.StartsWith(prefix))
                .Select(o => o.name + " " + o.transform.position).ToList();
        }

        // A line that the last frame also wrote is kept but not printed again.
        internal static void Log(string line)
        {
            Lines.Add(line);
            if (!lastFrameLines.Contains(line) && !frameLines.Contains(line))
                Console.WriteLine(line);
            frameLines.Add(line);
        }

        internal static bool Record(string kind, string caption, Rect position)
        {
            Controls.Add(new Control { Kind = kind, Caption = caption, Position = position });
            if (pressTaken || caption != press || Controls.Count(c => c.Caption == caption) != pressNth)
                return false;
            pressTaken = true;
            return true;
        }

        internal static float Slider(Rect position, float value, float leftValue, float rightValue)
        {
            sliders++;
            Controls.Add(new Control { Kind = "slider", Caption = sliders.ToString(), Position = position });
            return sliders == slideNth ? Math.Max(leftValue, Math.Min(rightValue, slideValue)) : value;
        }

        static bool IsLive(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        internal static void Wake(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour == null)
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.onEnabledCalled && !behaviour.destroyed)
            {
                behaviour.onEnabledCalled = true;
                Call(behaviour, "OnEnable");
            }
        }

        internal static void WakeTree(GameObject root)
        {
            foreach (var component in root.Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToArray()))
                Wake(component);
        }

        internal static void Sleep(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour == null || !behaviour.onEnabledCalled)
                return;
            behaviour.onEnabledCalled = false;
            Call(behaviour, "OnDisable");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            timers.Add(new Timer { owner = owner, method = method, due = Time.time + time });
        }

        // A coroutine stops with its object; WaitForSeconds counts scaled time.
        static void Step(Routine routine)
        {
            bool more;
            try
            {
                // IsLive also checks enabled, so disabling the script ends its coroutines, while
                // in Unity disabling a script leaves them running and only deactivating the object
                // or destroying the script stops them.
                more = IsLive(routine.owner) && routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Log("Exception: " + e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            var wait = routine.body.Current as WaitForSeconds;
            // Only WaitForSeconds and WaitForEndOfFrame delay a coroutine here. Any other yielded
            // value, including a Coroutine from StartCoroutine, resumes it next frame, while Unity
            // waits for a yielded coroutine to finish.
            routine.until = wait != null ? Time.time + wait.seconds : 0;
        }

        // Messages are found by name on the script's class or its bases, private ones included.
        static void Call(MonoBehaviour behaviour, string name)
        {
            var type = behaviour.GetType();
            var key = type.FullName + "." + name;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method == null)
                return;

            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Log("Exception in " + type.Name + "." + name + ": " + e.InnerException);
            }
        }
    }
}
