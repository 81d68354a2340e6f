// Plain stand-in for the Unity engine (not Unity's code): sound, looks, UI, input, time, cursor,
// screen, application and scenes. What would show or sound is a log line.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool playOnAwake = true;

        void OnEnable() { if (playOnAwake && clip) Play(); }
        public void Play() => PlayOneShot(clip);
        public void Pause() => Engine.Log($"{name} pauses {clip?.name}");
        public void PlayOneShot(AudioClip clip) => Engine.Log($"{name} plays {clip?.name}");
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> values = new Dictionary<string, int>();
        public void SetTrigger(string name) => Engine.Log($"{this.name} animator {name}");
        public void SetInteger(string name, int value)
        {
            if (values.GetValueOrDefault(name) == value) return;
            values[name] = value;
            Engine.Log($"{this.name} animator {name} = {value}");
        }
    }

    public class Camera : Behaviour { }

    public class SkinnedMeshRenderer : Component
    {
        Material shown;
        public Material material { get => shown; set { shown = value; Engine.Log($"{name} material {value?.name}"); } }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public enum KeyCode { W, A, S, D, Space, LeftShift, Escape, F1, F2, F3, F4, Mouse0 }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static float mouseX, mouseY;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && GetKeyDown(KeyCode.Mouse0);
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;

        /// <summary>
        /// Keys give -1, 0 or 1 at once and unknown names give 0, unlike Unity, which smooths
        /// keyboard axes and throws for an unknown name.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0),
            "Vertical" => (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0),
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => 0,
        };
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Each frame counts as a fixed 0.02 s scaled by timeScale, unlike Unity, which measures
        /// the real frame time.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Screen
    {
        static bool full;
        public static bool fullScreen { get => full; set { full = value; Engine.Log("fullscreen " + (value ? "on" : "off")); } }
    }

    public static class AudioListener
    {
        static float level = 1;
        public static float volume { get => level; set { level = value; Engine.Log("volume " + value.ToString(CultureInfo.InvariantCulture)); } }
    }

    public static class Application
    {
        public static bool isEditor { get; internal set; }
        public static void Quit() { Engine.Log("quit"); Engine.quit = true; }
        public static void OpenURL(string url) => Engine.Log("open " + url);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T>
    {
        Action<T> calls;
        public void AddListener(Action<T> call) => calls += call;
        public void Invoke(T value) => calls?.Invoke(value);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        string shown = "";
        public string text
        {
            get => shown;
            set
            {
                if (value == shown) return;
                shown = value;
                if (Engine.building == null) Engine.Log($"{name} text \"{value.Replace("\n", "\\n")}\"");
            }
        }
    }

    public class Slider : Behaviour
    {
        public float value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent(), onPointerEnter = new UnityEvent(), onPointerExit = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => Engine.loaded.Contains(name);
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>
        /// This always returns a scene with that name, loaded or not, while Unity gives an invalid
        /// scene for a name that isn't loaded.
        /// </summary>
        public static Scene GetSceneByName(string name) => new Scene { name = name };
        /// <summary>
        /// The mode is ignored here, unlike Unity, where Single unloads the other scenes.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.Load(sceneName);
        public static void UnloadSceneAsync(string sceneName) => Engine.Unload(sceneName);
        public static void SetActiveScene(Scene scene) { Engine.activeScene = scene.name; }
    }
}
