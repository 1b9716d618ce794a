using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the start's scenes frame by frame, as the engine's player does.
public class Play {
    public Play() {
        Program.Register();
        Engine.quit = false;
    }

    // A stage laid from a map of the start's tiles, registered as "Test".
    protected static void Stage(params string[] map) {
        Engine.scenes["Test"] = () => Program.Stage(map);
        Engine.Load("Test");
    }

    protected static void Run(int frames, params KeyCode[] keys) {
        for (int i = 0; i < frames; i++) {
            Engine.Frame(keys);
        }
    }

    protected static T Find<T>(string name) where T : Component {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static Rabbit Player { get { return Find<Rabbit>("Rabbit"); } }

    protected static IEnumerable<string> Played() {
        return Engine.played.Select(clip => clip.name);
    }

    protected static IEnumerable<string> Drawn() {
        return Engine.gui.Select(call => call.content);
    }
}
