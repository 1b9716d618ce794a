// A stand-in for the Unity engine, written from what the scripts in src/ call: keys, the GUI, the
// log and the application.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode {
        A, C, D, Z, Escape, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    // The keys held in this frame and the one before, as the host gives them.
    public static class Input {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key) {
            return held.Contains(key) && !heldBefore.Contains(key);
        }
    }

    public class GUIStyleState {
        public Color textColor;
    }

    public class GUIStyle {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    // Each call is recorded for the frame, with its rect and its text or texture name.
    public static class GUI {
        public static void Label(Rect position, Texture image) {
            Engine.gui.Add((position, image.name));
        }

        public static void Label(Rect position, string text, GUIStyle style) {
            Engine.gui.Add((position, text));
        }

        public static void DrawTexture(Rect position, Texture image) {
            Engine.gui.Add((position, image.name));
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Application {
        public static string loadedLevelName;

        // The scene is replaced at the end of the frame.
        public static void LoadLevel(string name) {
            Engine.levelToLoad = name;
            Engine.loading = true;
        }

        public static void Quit() {
            Engine.quit = true;
        }
    }
}
