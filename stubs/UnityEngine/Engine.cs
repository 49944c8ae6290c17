// Stand-in for the Unity player: its scene list and scene loading, the frame loop that runs the
// scripts' life cycle and coroutines, Time, Input, Screen and Application. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The engine's side, used only by the program's start and the tests.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> BuildList = new List<(string name, Action build)>();
        internal static Scene ActiveScene;
        static int _pendingScene = -1;
        static bool _building;
        static int _frame;

        /// <summary>
        /// Starts the player afresh: no objects, time at 0, the build list filled with the scenes'
        /// names and the code that builds each, and the first scene loaded.
        /// </summary>
        public static void Launch(params (string name, Action build)[] scenes)
        {
            foreach (var go in Objects.ToArray())
            {
                Object.Destroy(go);
            }
            BuildList.Clear();
            BuildList.AddRange(scenes);
            SetInput(Vector3.zero, false);
            Input.mouseWasHeld = false;
            Time.time = 0f;
            Load(0);
        }

        /// <summary>
        /// Sets the mouse and the keys pressed for the next frame; the button stays as set until
        /// set again.
        /// </summary>
        public static void SetInput(Vector3 mousePosition, bool mouseHeld, params KeyCode[] keysDown)
        {
            Input.mousePosition = mousePosition;
            Input.mouseHeld = mouseHeld;
            Input.keysDown = keysDown;
        }

        /// <summary>
        /// One frame of the given length: Start where due, FixedUpdate, Update, coroutines,
        /// LateUpdate, then a scene load asked for during the frame.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            _frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            foreach (var behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            CallAll("FixedUpdate");
            CallAll("Update");
            foreach (var behaviour in Live())
            {
                foreach (var coroutine in behaviour.coroutines.ToArray())
                {
                    if (coroutine.suspendedAtFrame < _frame && Time.time >= coroutine.resumeAt && !behaviour.destroyed)
                    {
                        Step(behaviour, coroutine);
                    }
                }
            }
            CallAll("LateUpdate");
            Input.mouseWasHeld = Input.mouseHeld;
            Input.keysDown = new KeyCode[0];
            if (_pendingScene >= 0)
            {
                Load(_pendingScene);
            }
        }

        internal static void RequestLoad(int buildIndex)
        {
            _pendingScene = buildIndex;
        }

        static void Load(int buildIndex)
        {
            _pendingScene = -1;
            foreach (var go in Objects.Where(go => !Root(go).keptOnLoad).ToArray())
            {
                Object.Destroy(go);
            }
            ActiveScene = new Scene(BuildList[buildIndex].name, buildIndex);
            Time.timeSinceLevelLoad = 0f;
            _building = true;
            BuildList[buildIndex].build();
            _building = false;
            Wake();
        }

        static GameObject Root(GameObject go)
        {
            var t = go.transform;
            while (!(t.parent is null))
            {
                t = t.parent;
            }
            return t.gameObject;
        }

        /// <summary>
        /// Awake, once, for every behaviour come alive on an active object; during a scene build
        /// only once the build returns, as Unity fills the fields first.
        /// </summary>
        internal static void Wake()
        {
            if (_building)
            {
                return;
            }
            foreach (var behaviour in Live().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void Step(MonoBehaviour behaviour, Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                behaviour.coroutines.Remove(coroutine);
                return;
            }
            coroutine.suspendedAtFrame = _frame;
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        static MonoBehaviour[] Live()
        {
            return Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void CallAll(string methodName)
        {
            foreach (var behaviour in Live().Where(b => b.started))
            {
                Call(behaviour, methodName);
            }
        }

        static void Call(MonoBehaviour behaviour, string methodName)
        {
            if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(behaviour, null);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode
    {
        F,
        LeftArrow,
        RightArrow,
    }

    public static class Input
    {
        internal static bool mouseHeld;
        internal static bool mouseWasHeld;
        internal static KeyCode[] keysDown = new KeyCode[0];

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) { return mouseHeld && !mouseWasHeld; }
        public static bool GetMouseButton(int button) { return mouseHeld; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }

        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    /// <summary>
    /// A load asked for is carried out at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.BuildList.Count; } }

        public static Scene GetActiveScene() { return Engine.ActiveScene; }

        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex); }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(Engine.BuildList.FindIndex(scene => scene.name == sceneName));
        }
    }
}
