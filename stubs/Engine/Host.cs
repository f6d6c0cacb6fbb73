// The host's part of the engine stand-in, and the only API here that the real engine does not
// have: it registers the scene builders, runs frames, presses keys, delivers triggers and app
// pause/resume, and sets the device's figures (platform, system language, memory, cores). The
// example (example/) and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static RuntimePlatform platform;
        public static SystemLanguage systemLanguage;
        public static int systemMemorySize;
        public static int processorCount;
        public static int graphicsMemorySize;

        public static bool QuitRequested { get; internal set; }
        public static string CurrentScene { get; internal set; }
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> Log = new List<string>();

        static EngineHost() { Reset(); }

        // The scene's build index is the order of registration.
        public static void RegisterScene(string name, Action build)
        {
            if (!Engine.builders.ContainsKey(name))
                Engine.buildOrder.Add(name);
            Engine.builders[name] = build;
        }

        public static void LoadScene(string name) { Engine.LoadNow(name, false); }

        public static void Frame(float deltaTime = 0.02f) { Engine.Frame(deltaTime); }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime)
                Engine.Frame(deltaTime);
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key) { Input.held.Remove(key); }

        // Physics delivers a trigger to both objects, each with the other's collider.
        public static void Trigger(GameObject a, GameObject b, string phase)
        {
            Engine.Send(a, "OnTrigger" + phase, ColliderOf(b));
            Engine.Send(b, "OnTrigger" + phase, ColliderOf(a));
        }

        static Collider ColliderOf(GameObject go)
        {
            return go.GetComponent<Collider>() ?? go.AddComponent<Collider>();
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (GameObject go in Engine.Live())
                Engine.Send(go, "OnApplicationPause", paused);
        }

        public static List<GameObject> Objects { get { return Engine.Live(); } }

        // Back to a machine that has just started: no objects, no saved keys, time at zero.
        // The registered scene builders stay.
        public static void Reset()
        {
            foreach (GameObject go in Engine.Live())
                if (go.transform.parent == null)
                    Engine.DestroyNow(go);
            Engine.objects.Clear();
            Engine.destroyQueue.Clear();
            Engine.loads.Clear();
            Engine.pendingScene = null;
            PlayerPrefs.DeleteAll();
            Input.held.Clear();
            Input.down.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            QualitySettings.level = QualitySettings.DefaultLevel;
            Random.generator = new System.Random(1);
            QuitRequested = false;
            CurrentScene = null;
            Errors.Clear();
            Log.Clear();

            // The game runs on a phone.
            platform = RuntimePlatform.Android;
            SystemLanguage language;
            string english = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
            systemLanguage = Enum.TryParse(english, out language) ? language : SystemLanguage.Unknown;
            systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
            processorCount = Environment.ProcessorCount;
            // This machine has no graphics device.
            graphicsMemorySize = 0;
        }
    }
}
