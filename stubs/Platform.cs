// Stand-in for Unity's platform services: Time, Input (taps), Screen, PlayerPrefs (in memory),
// Application.OpenURL, Handheld.Vibrate and Debug.Log, which print a line instead of acting.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public enum TouchPhase {
        Began
    }

    public struct Touch {
        public TouchPhase phase;
    }

    /// <summary>
    /// A touch lasts the one frame it begins in.
    /// </summary>
    public static class Input {
        public static int touchCount { get; internal set; }

        public static Touch GetTouch(int index) {
            return new Touch { phase = TouchPhase.Began };
        }
    }

    /// <summary>
    /// The host sets the size.
    /// </summary>
    public static class Screen {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class PlayerPrefs {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value) {
            values[key] = value;
        }

        public static void DeleteAll() {
            values.Clear();
        }
    }

    public static class Application {
        public static void OpenURL(string url) {
            Console.WriteLine("link: " + url);
        }
    }

    public static class Handheld {
        public static void Vibrate() {
            Console.WriteLine("vibrate");
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }
}
