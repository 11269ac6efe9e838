// Stand-in for Unity's player loop, Time, Application and scene loading. `Engine` is the one entry Unity
// does not have: the host and the tests step frames with it (60 frames per second of game time).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Action> frameEnd = new List<Action>();
        internal static int loadingScene;
        public static bool quitRequested { get; internal set; }

        // Clears every object, the clock, the input and the loaded preferences (tests start from here), then runs
        // the game's [RuntimeInitializeOnLoadMethod] methods, as Unity does when the application starts.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            toDestroy.Clear();
            frameEnd.Clear();
            Physics.Reset();
            SceneManager.pending = null;
            loadingScene = 0;
            quitRequested = false;
            Time.Reset();
            Input.EndFrame();
            PlayerPrefs.Reload();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine"))
                    foreach (Type t in a.GetTypes())
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null) m.Invoke(null, null);
        }

        // Every object active in the hierarchy, for the host and the tests to find what is on screen.
        public static List<GameObject> Active() => objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !quitRequested; i++) Step();
        }

        // Runs one frame: Start (pending) -> physics triggers -> Update -> coroutines -> animation events -> LateUpdate -> end of frame.
        public static void Step()
        {
            Time.Advance();
            List<MonoBehaviour> live = Live();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; mb.Send("Start"); }
            Physics.Step();
            foreach (MonoBehaviour mb in live) if (mb.started && mb.isActiveAndEnabled) mb.Send("Update");
            foreach (MonoBehaviour mb in live)
            {
                foreach (Coroutine c in mb.coroutines.ToList())
                    if (!c.done && !c.AtEndOfFrame && c.Ready()) c.Advance();
                for (int i = 0; i < mb.invokes.Count; i++)
                {
                    var inv = mb.invokes[i];
                    if (inv.Value > Time.time || mb.destroyed) continue;
                    mb.invokes.RemoveAt(i--);
                    mb.Send(inv.Key);
                }
            }
            ClipPlayer.Step();
            foreach (MonoBehaviour mb in live) if (mb.started && mb.isActiveAndEnabled) mb.Send("LateUpdate");
            foreach (MonoBehaviour mb in Live())
                foreach (Coroutine c in mb.coroutines.ToList())
                    if (!c.done && c.AtEndOfFrame) c.Advance();
            foreach (Action a in frameEnd.ToList()) a();
            DestroyPending();
            SceneManager.Progress();
            Input.EndFrame();
            PlayerPrefs.Flush();
        }

        // Every behaviour of an object that is active in the hierarchy (coroutines run whether enabled or not).
        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToList())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.components.ToList())
                        if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        // Sends OnApplicationPause(paused) to every active behaviour, as Unity does when the app goes to the background.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Live()) if (mb.isActiveAndEnabled) mb.Send("OnApplicationPause", paused);
        }

        internal static void Activate(GameObject root)
        {
            if (root.activeInHierarchy) ActivationChanged(root, true);
        }

        // Awake/OnEnable (or OnDisable) for every object whose activeInHierarchy changed with `root`.
        internal static void ActivationChanged(GameObject root, bool nowActive)
        {
            foreach (GameObject g in Affected(root, true).ToList())
                foreach (Component c in g.components.ToList())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (nowActive)
                    {
                        if (g.activeInHierarchy) { mb.DoAwake(); if (mb.enabled && g.activeInHierarchy) mb.Send("OnEnable"); }
                    }
                    else
                    {
                        if (mb.enabled && mb.awakened) mb.Send("OnDisable");
                        mb.StopAllCoroutines();
                    }
                }
        }

        static IEnumerable<GameObject> Affected(GameObject g, bool isRoot)
        {
            if (!isRoot && !g._active) yield break;
            yield return g;
            foreach (Transform c in g.transform.children.ToList())
                foreach (GameObject d in Affected(c.gameObject, false)) yield return d;
        }

        static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is GameObject g) DestroyObject(g);
                else if (o is Component c)
                {
                    if (c is MonoBehaviour mb) { if (mb.isActiveAndEnabled) mb.Send("OnDisable"); if (mb.awakened) mb.Send("OnDestroy"); mb.StopAllCoroutines(); }
                    c.go.components.Remove(c);
                    c.destroyed = true;
                }
                else o.destroyed = true;
            }
        }

        internal static void DestroyObject(GameObject g)
        {
            if (g.activeInHierarchy) ActivationChanged(g, false);
            foreach (GameObject d in g.transform.Subtree().ToList())
            {
                foreach (Component c in d.components)
                {
                    if (c is MonoBehaviour mb && mb.awakened) mb.Send("OnDestroy");
                    c.destroyed = true;
                }
                d.destroyed = true;
                objects.Remove(d);
            }
            g.transform._parent?.children.Remove(g.transform);
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// This stub counts stepped frames at 1/60 s each, unlike Unity, where it reads the real
        /// clock since the application started.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            // Every frame lasts exactly 1/60 s here, however much wall time passes, unlike Unity,
            // where the delta is the measured length of the last frame; with timeScale 0.5
            // deltaTime is 1/120.
            unscaledDeltaTime = Engine.FrameTime;
            deltaTime = Engine.FrameTime * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Ignored by this stub, where frames always advance 1/60 s of game time, unlike Unity,
        /// where it sets the frame rate the player aims for.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        // The save folder is a setting: the environment variable ROLLBALL_SAVE_DIR, else ~/.rollball.
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("ROLLBALL_SAVE_DIR") is string dir && dir != ""
                ? dir : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".rollball");
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.quitRequested = true;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Built from the machine and user names in this stub, unlike Unity, which gives an
        /// identifier derived from the device.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName + "-" + Environment.UserName;
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static AsyncOperation pending;
        static string pendingName;
        static Scene active;

        // Stand-in only: the host registers each scene's builder by name, as Unity's build settings list them.
        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Destroys the scene's root objects and runs the new scene's builder at once in this stub,
        /// unlike Unity, where LoadScene takes effect in the next frame.
        /// </summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' is not in the build"); return; }
            foreach (GameObject g in Engine.objects.Where(o => o.scene != -1 && o.transform.parent == null).ToList())
                Engine.DestroyObject(g);
            active = new Scene { name = name };
            Engine.loadingScene++;
            build();
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            pendingName = name;
            return pending = new AsyncOperation { allowSceneActivation = true };
        }

        // Called once a frame: the load's progress rises to 0.9, then waits for allowSceneActivation.
        internal static void Progress()
        {
            if (pending == null) return;
            // Progress climbs a fixed 0.15 per frame, so it reaches 0.9 after about six frames,
            // unlike Unity, where progress follows the real loading.
            if (pending.progress < 0.9f) { pending.progress = Math.Min(0.9f, pending.progress + 0.15f); return; }
            if (!pending.allowSceneActivation) return;
            AsyncOperation op = pending;
            pending = null;
            LoadScene(pendingName);
            op.progress = 1f;
            op.isDone = true;
        }
    }
}
