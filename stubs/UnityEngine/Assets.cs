// A stand-in for the Unity engine, written from what the scripts in src/ call: art and sound, which
// are blank named placeholders, and the components that show and play them.
using System.Collections.Generic;

namespace UnityEngine {
    public class Sprite : Object {
        public Sprite(string name) {
            this.name = name;
        }
    }

    public class Texture : Object {
        public Texture(string name) {
            this.name = name;
        }
    }

    public class AudioClip : Object {
        public AudioClip(string name) {
            this.name = name;
        }
    }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) {
            bools[name] = value;
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        public void Play() {
            isPlaying = true;
            Engine.played.Add(clip);
        }

        public void Stop() {
            isPlaying = false;
        }
    }
}
