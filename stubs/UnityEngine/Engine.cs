// A stand-in for the Unity engine: the host side, which holds the scene and runs its frames around
// the scripts, as the engine's player does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        // The builders of the scenes, by name, for Application.LoadLevel.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> scene = new List<GameObject>();
        // What the frame drew and which clips it started.
        public static List<(Rect rect, string content)> gui = new List<(Rect rect, string content)>();
        public static List<AudioClip> played = new List<AudioClip>();
        public static bool quit;
        internal static string levelToLoad;
        internal static bool loading;
        internal static List<GameObject> destroyed = new List<GameObject>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void Load(string name) {
            scene.Clear();
            destroyed.Clear();
            touching.Clear();
            loading = false;
            Application.loadedLevelName = name;
            scenes[name]();
        }

        // Keeps an object and its children out of the scene, so that it never runs, to be cloned.
        public static GameObject Prefab(GameObject prefab) {
            Leave(prefab);
            return prefab;
        }

        static void Leave(GameObject obj) {
            scene.Remove(obj);
            foreach (Transform child in obj.transform) {
                Leave(child.gameObject);
            }
        }

        public static void Frame(params KeyCode[] held) {
            Input.heldBefore = Input.held;
            Input.held = new HashSet<KeyCode>(held);
            gui.Clear();
            played.Clear();
            for (var waiting = Waiting(); waiting.Count > 0; waiting = Waiting()) {
                foreach (MonoBehaviour script in waiting) {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            Physics2D.Simulate();
            var boxes = Physics2D.Boxes().ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++) {
                for (int j = i + 1; j < boxes.Count; j++) {
                    // Every pair of enabled, overlapping boxes gets both messages on their first
                    // frame of overlap, whether or not either has a body. Unity instead needs a
                    // Rigidbody2D on one of them, and sends the trigger message or the collision
                    // message, not both.
                    if (boxes[i].Overlaps(boxes[j].transform.position, boxes[j].size) && now.Add((boxes[i], boxes[j]))
                        && !touching.Contains((boxes[i], boxes[j]))) {
                        Touch(boxes[i], boxes[j]);
                        Touch(boxes[j], boxes[i]);
                    }
                }
            }
            touching = now;
            // Update and OnGUI reach disabled scripts too, unlike Unity, which skips them.
            foreach (MonoBehaviour script in All<MonoBehaviour>()) {
                Send(script, "Update");
            }
            foreach (MonoBehaviour script in All<MonoBehaviour>()) {
                Send(script, "OnGUI");
            }
            foreach (GameObject obj in destroyed) {
                Leave(obj);
            }
            destroyed.Clear();
            if (loading) {
                Load(levelToLoad);
            }
        }

        internal static List<T> All<T>() {
            return scene.SelectMany(obj => obj.components).OfType<T>().ToList();
        }

        static List<MonoBehaviour> Waiting() {
            return All<MonoBehaviour>().Where(script => !script.started).ToList();
        }

        static void Touch(Collider2D collider, Collider2D other) {
            foreach (MonoBehaviour script in collider.gameObject.components.OfType<MonoBehaviour>().ToList()) {
                Send(script, "OnTriggerEnter2D", other);
                Send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
            }
        }

        // The messages are the scripts' own methods, found by name.
        static void Send(MonoBehaviour script, string message, params object[] args) {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) {
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }
}
