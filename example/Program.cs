// The start: plays the game's scenes in the console as the engine's player would. The engine's scene
// files are not part of the project, so the scenes are laid here out of the scripts in src/; art and
// sound are blank named placeholders. Each line of standard input is a frame, holding the keys it names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
    // W wall, ~ river, S stone, F carrot, T spike, G goal, R the rabbit's start, < > ^ v a turtle and
    // its facing, M a marker that turns it; s a water switch with its water w, gate g and bridge b.
    public static string[] test = {
        "WWWWWWWWWWW",
        "WW~WWWWWgbW",
        "WR.S.FTswGW",
        "WW.<....MWW",
        "WWWWWWWWWWW",
    };

    /// <summary>
    /// The scene named by the first argument is loaded, or the title scene if there is none;
    /// Register must have put that name in Engine.scenes, or the lookup in Engine.Load throws. Each
    /// input line is split on spaces and each word is parsed, case-sensitively, as a KeyCode name.
    /// So "Z RightArrow" holds both keys for one frame, an empty line holds none, and an unknown
    /// word throws.
    /// </summary>
    public static void Main(string[] args) {
        Register();
        Engine.Load(args.Length > 0 ? args[0] : Rabbit.Title);
        string drawn = "";
        var looks = new Dictionary<SpriteRenderer, string>();
        // The loop stops at the end of input, or after the frame in which a script called
        // Application.Quit.
        for (int frame = 1; !Engine.quit && Console.ReadLine() is string line; frame++) {
            Engine.Frame(line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<KeyCode>).ToArray());
            // Every object tagged Rabbit is printed each frame as its name, its position to two
            // decimals and its look.
            string shown = string.Join(" ", Engine.scene.Where(obj => obj.CompareTag("Rabbit")).Select(rabbit =>
                string.Format("{0} ({1:0.00},{2:0.00}) {3}", rabbit.name, rabbit.transform.position.x, rabbit.transform.position.y,
                              Look(rabbit.GetComponent<SpriteRenderer>()))));
            // Other sprites show when their look changes.
            var seen = Engine.scene.Where(obj => !obj.CompareTag("Rabbit")).Select(obj => obj.GetComponent<SpriteRenderer>())
                .Where(renderer => renderer != null).ToDictionary(renderer => renderer, Look);
            // Only renderers that were also seen last frame can count as changed. Objects made
            // this frame, and every object on the first frame of a new scene, appear without a
            // report.
            string changed = string.Join(", ", seen.Where(look => looks.ContainsKey(look.Key) && looks[look.Key] != look.Value)
                .Select(look => look.Key.name + " " + look.Value));
            looks = seen;
            string heard = string.Join(" ", Engine.played.Select(clip => clip.name));
            // GUI calls are counted by content in order of first appearance, so two calls drawing
            // "a" and one drawing "b" give "a x2 b x1". The text is printed only when it differs
            // from last frame's, and "none" marks it becoming empty.
            string now = string.Join(" ", Engine.gui.GroupBy(call => call.content).Select(calls => calls.Key + " x" + calls.Count()));
            Console.WriteLine("{0} {1}: {2}{3}{4}{5}", frame, Application.loadedLevelName, shown, changed == "" ? "" : " | sees " + changed,
                              heard == "" ? "" : " | plays " + heard, now == drawn ? "" : " | gui: " + (now == "" ? "none" : now));
            drawn = now;
        }
        if (Engine.quit) {
            Console.WriteLine("quit");
        }
    }

    /// <summary>
    /// Register must run before Engine.Load or before the tests' Stage; the tests then put their
    /// own map under "Test" in place of this one.
    /// </summary>
    public static void Register() {
        Engine.scenes[Rabbit.Title] = Tittle;
        Engine.scenes["Test"] = () => Stage(test);
    }

    public static void Tittle() {
        Console.WriteLine("load " + Rabbit.Title);
        GameObject camera = Camera();
        GameObject title = new GameObject("Title");
        title.transform.position = new Vector3(2.5f, 1, 0);
        title.AddComponent<SpriteRenderer>().sprite = new Sprite("title");
        // The floor runs from x -1.92 to 9.6 at y -1, with its top at -0.84. It has no parent and
        // no body, so it is ground for the falling rabbits in Physics2D.Simulate.
        for (int x = -6; x <= 30; x++) {
            Tile("Wall", "Wall", null, x * 0.32f, -1);
        }
        // The warp point's box is centred at y -0.68, the height of a rabbit resting on the floor,
        // so a rabbit walking right along the floor comes to overlap it.
        Tile("WarpPoint", "Untagged", null, 7, -0.68f).AddComponent<WarpPoint>().destinationSceneName = "Test";

        // The rabbit starts at the origin and falls by 9.81 per second squared in 0.02 steps,
        // until its box rests on the floor with its centre at y -0.68.
        GameObject rabbit = Jumper("TittleRabbit");
        rabbit.tag = "Rabbit";
        rabbit.AddComponent<AudioSource>().clip = new AudioClip("jump");
        TittleRabbit walker = rabbit.AddComponent<TittleRabbit>();
        walker.mainCamera = camera;
        walker.tittleSprite = title;
        walker.walkSprites = new Sprite[] { new Sprite("walk0"), new Sprite("walk1") };
        walker.jumpSprites = new Sprite[] { new Sprite("jump") };

        // The auto rabbit is kept out of the scene, so it neither runs nor falls; only clones of
        // it take part.
        GameObject auto = Engine.Prefab(Jumper("AutoRabbit"));
        auto.AddComponent<AutoRabbit>().sprites = new Sprite[] { new Sprite("auto0"), new Sprite("auto1") };
        RabbitFactory factory = new GameObject("RabbitFactory").AddComponent<RabbitFactory>();
        factory.autoRabbitPrefab = auto;
        factory.percentage = 1;
        new GameObject("FadeAnimator").AddComponent<FadeAnimator>().fader = new Texture("fader");
    }

    public static void Stage(params string[] rows) {
        // Engine.Load sets loadedLevelName before it calls this builder, so the name printed is
        // the one being loaded.
        Console.WriteLine("load " + Application.loadedLevelName);
        GameObject camera = Camera();
        Transform map = new GameObject("MapParent").transform;
        map.gameObject.AddComponent<MapParent>();
        // The water parent sits at the origin with no box, and holds the switch, water, gate and
        // bridge one level below the map.
        Transform water = Tile("Water switch", "Untagged", map, 0, 0, 0).transform;
        for (int row = 0; row < rows.Length; row++) {
            for (int col = 0; col < rows[row].Length; col++) {
                float x = col * 0.32f;
                float y = -row * 0.32f;
                switch (rows[row][col]) {
                case 'W': Tile("Wall", "Wall", map, x, y); break;
                case '~': Tile("River", "River", map, x, y); break;
                case 'S': Tile("Stone", "Stone", map, x, y); break;
                case 'F': Tile("Food", "Food", map, x, y); break;
                case 'G': Tile("Goal", "Goal", map, x, y); break;
                case 'T':
                    Toge toge = Tile("Toge", "Toge", map, x, y).AddComponent<Toge>();
                    toge.upSprite = new Sprite("toge up");
                    toge.downSprite = new Sprite("toge down");
                    toge.firstOn = true;
                    toge.deltaPhase = 60;
                    toge.deltaUpFlame = 40;
                    toge.deltaDownFlame = 40;
                    break;
                case '>': case '<': case '^': case 'v':
                    TurtleMove turtle = Tile("Turtle", "Turtle", map, x, y, 0.3f).AddComponent<TurtleMove>();
                    // The character's place in "><^v", from 0 for '>' to 3 for 'v', is cast to
                    // TurtleMove.Direction, so this string must follow that enum's order.
                    turtle.i_rot = (TurtleMove.Direction)"><^v".IndexOf(rows[row][col]);
                    turtle.i_speed = TurtleMove.Speed.HIGH;
                    break;
                case 'M':
                    Maton maton = Tile("Maton", "Maton", map, x, y).AddComponent<Maton>();
                    maton.itag1 = Maton.Direction.LEFT;
                    maton.itag2 = Maton.Direction.RIGHT;
                    break;
                case 's':
                    WaterSwitch button = Tile("WaterSwitch", "Switch", water, x, y).AddComponent<WaterSwitch>();
                    button.upped = new Sprite("switch up");
                    button.downed = new Sprite("switch down");
                    break;
                case 'w': Tile("Water", "River", water, x, y).AddComponent<Water>().firstOn = true; break;
                case 'b':
                    // The bridge and the gate have size 0, so they have no box and never take part
                    // in overlaps or ground checks.
                    Bridge bridge = Tile("Bridge", "River", water, x, y, 0).AddComponent<Bridge>();
                    bridge.waterBridge = new Sprite("bridge watered");
                    bridge.groundBridge = new Sprite("bridge dry");
                    break;
                case 'g':
                    WaterGate gate = Tile("WaterGate", "River", water, x, y, 0).AddComponent<WaterGate>();
                    gate.openedSprite = new Sprite("gate open");
                    gate.closedSprite = new Sprite("gate closed");
                    break;
                case 'R':
                    // The starter has no parent and no box, so it gets no body below. Its rabbit
                    // is the prefab from Player, which is outside the scene.
                    RabbitStarter starter = Tile("RabbitStarter", "Untagged", null, x, y, 0).AddComponent<RabbitStarter>();
                    starter.rabbit = Player();
                    starter.mainCamera = camera;
                    starter.nextstagename = Rabbit.Title;
                    break;
                }
            }
        }
        // Only the map's direct children get a kinematic body, which Physics2D.Simulate neither
        // moves nor treats as ground. The switch and water under the water parent get none, so
        // their boxes do count as ground.
        foreach (Transform child in map) {
            child.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        }
    }

    /// <summary>
    /// A disabled renderer reads "hidden". Otherwise the look is the sprite's name, with the alpha
    /// to one decimal when it is below 1: alpha 0.5 on "rabbit" gives "rabbit 0.5". The renderer
    /// must have a sprite.
    /// </summary>
    static string Look(SpriteRenderer renderer) {
        if (!renderer.enabled) {
            return "hidden";
        }
        return renderer.color.a < 1 ? string.Format("{0} {1:0.0}", renderer.sprite.name, renderer.color.a) : renderer.sprite.name;
    }

    // The player's prefab, its clips and textures named after their fields.
    static GameObject Player() {
        GameObject rabbit = new GameObject("Rabbit");
        rabbit.tag = "Rabbit";
        rabbit.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        Rabbit player = rabbit.AddComponent<Rabbit>();
        player.ani = rabbit.AddComponent<Animator>();
        player.spr = rabbit.AddComponent<SpriteRenderer>();
        player.spr.sprite = new Sprite("rabbit");
        player.sound = rabbit.AddComponent<AudioSource>();
        // Every public AudioClip or Texture field of Rabbit gets a placeholder named after the
        // field, so such a field added to Rabbit is filled with no change here.
        foreach (FieldInfo field in typeof(Rabbit).GetFields()) {
            if (field.FieldType == typeof(AudioClip)) {
                field.SetValue(player, new AudioClip(field.Name));
            }
            if (field.FieldType == typeof(Texture)) {
                field.SetValue(player, new Texture(field.Name));
            }
        }
        player.clear = Engine.Prefab(new GameObject("clear"));
        player.blood = Engine.Prefab(new GameObject("blood"));
        player.debug_gameover = true;
        player.t = 4;
        player.food = 80;
        player.syohi = 0.2f;
        player.kaihuku = 20;
        player.togeheri = 10;
        player.jumplos = 5;
        player.x2 = 32;
        player.y2 = 32;
        // The player has a 0.2 box but no body, so physics never moves it, and as a prefab it is
        // outside the scene.
        return Engine.Prefab(rabbit);
    }

    static GameObject Camera() {
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    // A rabbit under gravity, with the point under its feet that tells whether it stands.
    static GameObject Jumper(string name) {
        GameObject rabbit = Tile(name, "Untagged", null, 0, 0);
        rabbit.AddComponent<Rigidbody2D>();
        // The Grounded point has no box and sits 0.17 below the centre, which is 0.01 under the
        // bottom of the 0.32 box.
        Tile("Grounded", "Untagged", rabbit.transform, 0, -0.17f, 0);
        return rabbit;
    }

    // A tile with its sprite and a box of the given size; size 0 gives no box.
    static GameObject Tile(string name, string tag, Transform parent, float x, float y, float size = 0.32f) {
        GameObject tile = new GameObject(name);
        tile.tag = tag;
        // The parent is set before the position because the position setter stores the offset from
        // the parent's position; this way x and y are always world coordinates.
        tile.transform.parent = parent;
        tile.transform.position = new Vector2(x, y);
        tile.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        if (size > 0) {
            tile.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        }
        return tile;
    }
}
