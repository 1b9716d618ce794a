/*
 * Builds stage scenes from text maps through the Play base class. Each test calls Stage with one
 * or more row strings, advances frames with Run (optionally holding a key) and then checks
 * positions, food, sprite names, collider state, played sounds and drawn GUI. Each Run continues
 * from the state left by the calls before it, so the order of steps inside a test matters. Several
 * tests set player or object fields between runs to reach a case without playing up to it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : Play {
    [Fact]
    public void HeldArrowHopsOneTileInStepsWithTheCamera() {
        Stage("R.");
        Run(1, KeyCode.RightArrow);
        Assert.Equal(0.08f, Player.transform.position.x, 3);
        // Up is pressed during the hop, and x is still 0.08 two frames later, so the hop does not
        // advance on every frame.
        Run(2, KeyCode.UpArrow);
        Assert.Equal(0.08f, Player.transform.position.x, 3);
        // Seven more frames finish the hop at 0.32, four steps of 0.08. y staying at 0 shows that
        // the Up press was not taken mid-hop.
        Run(7);
        Assert.Equal(0.32f, Player.transform.position.x, 3);
        Assert.Equal(0, Player.transform.position.y, 3);
        Run(1);
        Assert.Contains("asioto", Played());
        // The camera keeps z at -2 and ends on the player's x.
        Vector3 camera = GameObject.Find("Main Camera").transform.position;
        Assert.Equal(new Vector3(0.32f, 0, -2), camera);
    }

    [Theory]
    [InlineData("RW")]
    [InlineData("R~")]
    public void HopIntoWallOrRiverSnapsBack(string map) {
        Stage(map);
        Run(1, KeyCode.RightArrow);
        Run(1);
        Assert.Equal(0, Player.transform.position.x);
        Assert.Equal(0, GameObject.Find("Main Camera").transform.position.x);
    }

    [Fact]
    public void StoneCarriesTheHopOneMoreTileForFood() {
        Stage("RS.");
        Run(1, KeyCode.RightArrow);
        float food = Player.food;
        Run(1);
        Assert.Contains("jump", Played());
        // This frame costs the jump fee jumplos on top of the per-frame drain syohi, the same
        // drain checked alone in the hunger test.
        Assert.Equal(food - Player.jumplos - Player.syohi, Player.food, 3);
        Run(30);
        // After 30 frames the player is at 0.64, two tiles from the start rather than the stone's
        // single tile.
        Assert.Equal(0.64f, Player.transform.position.x, 3);
    }

    [Fact]
    public void CarrotFeedsUpTo100AndIsEaten() {
        Stage("RFF");
        Run(1, KeyCode.RightArrow);
        float food = Player.food;
        Run(1);
        Assert.Equal(food + Player.kaihuku - Player.syohi, Player.food, 3);
        Run(9);
        // Two carrot tiles were placed and one Food object is left, so only the carrot that was
        // landed on is removed.
        Assert.Single(Engine.scene, obj => obj.CompareTag("Food"));
        // Starting at 95, a second carrot would pass 100. The result 100 - syohi shows the gain is
        // capped at 100 before that frame's drain.
        Player.food = 95;
        Run(1, KeyCode.RightArrow);
        Run(2);
        Assert.Equal(100 - Player.syohi, Player.food, 3);
    }

    [Fact]
    public void SpikeWaitsThenTurnsWithItsBox() {
        Stage("T");
        Toge toge = Find<Toge>("Toge");
        SpriteRenderer sprite = toge.GetComponent<SpriteRenderer>();
        BoxCollider2D box = toge.GetComponent<BoxCollider2D>();
        // deltaPhase + deltaUpFlame + 2 frames still shows the spike up, and the next frame turns
        // it down.
        Run(toge.deltaPhase + toge.deltaUpFlame + 2);
        Assert.Equal("toge up", sprite.sprite.name);
        Run(1);
        Assert.Equal("toge down", sprite.sprite.name);
        Assert.False(box.enabled);
        // The box stays off for all deltaDownFlame frames and comes back on, with the up sprite,
        // one frame later.
        Run(toge.deltaDownFlame);
        Assert.False(box.enabled);
        Run(1);
        Assert.Equal("toge up", sprite.sprite.name);
        Assert.True(box.enabled);
    }

    [Fact]
    public void SpikeHurts() {
        Stage("RT");
        Run(1, KeyCode.RightArrow);
        float food = Player.food;
        Run(1);
        Assert.Contains("togeE", Played());
        Assert.Equal(food - Player.togeheri - Player.syohi, Player.food, 3);
    }

    [Fact]
    public void HungerDrainsShowsOnTheMeterAndKills() {
        Stage("R");
        Run(1);
        float food = Player.food;
        Run(1);
        Assert.Equal(food - Player.syohi, Player.food, 3);
        // One frame of drain leaves food at exactly 72 for the meter check that follows.
        Player.food = 72 + Player.syohi;
        Run(1);
        // At 72 food, the meter's GUI calls sit at x 0 and 32 for one content name and at 0, 32
        // and 64 for the other, 32 units apart.
        Assert.Equal(new float[] { 0, 32 }, Engine.gui.Where(call => call.content == "ninjinheriber").Select(call => call.rect.x));
        Assert.Equal(new float[] { 0, 32, 64 }, Engine.gui.Where(call => call.content == "ninjinhanbun").Select(call => call.rect.x));
        Player.food = 0;
        Run(1);
        Assert.True(Player._dead);
        Assert.Contains("sibo", Played());
    }

    [Fact]
    public void TurtleKillsAndGameOverOffersRetryAndTitle() {
        Stage("R<");
        Run(1);
        // The loop stops at the first frame the turtle has killed the player, so the frame counts
        // below start from the death.
        for (int i = 0; i < 10 && !Player._dead; i++) {
            Run(1);
        }
        Assert.True(Player._dead);
        Assert.Contains("sibo", Played());
        Assert.NotNull(GameObject.Find("blood"));
        Assert.False(Find<AudioSource>("BGM").isPlaying);
        Assert.False(Player.spr.enabled);
        Assert.All(GameObject.Find("MapParent").transform.Cast<Transform>(), child => Assert.False(child.GetComponent<Rigidbody2D>().isKinematic));
        // Ninety-eight frames after death there is still no gameover drawing, and it appears on
        // the 99th.
        Run(98);
        Assert.DoesNotContain("gameover", Drawn());
        Run(1);
        Assert.Contains("gameover", Drawn());
        Run(1, KeyCode.Z);
        Run(1);
        // Z reloads the Test scene. Player now refers to a living player in the reloaded scene.
        Assert.Equal("Test", Application.loadedLevelName);
        Assert.False(Player._dead);
        Player.food = 0;
        Run(1);
        // C goes to the title right after a fresh death, without waiting for the gameover drawing.
        Run(1, KeyCode.C);
        Assert.Equal(Rabbit.Title, Application.loadedLevelName);
    }

    [Fact]
    public void GoalClearsIgnoresTurtlesAndZGoesOn() {
        Stage("RG.<");
        Run(1, KeyCode.RightArrow);
        Run(1);
        Assert.Contains("Clear", Played());
        Assert.False(Find<AudioSource>("BGM").isPlaying);
        Assert.NotNull(GameObject.Find("clear"));
        // The player stays on the goal tile at 0.32.
        Assert.Equal(0.32f, Player.transform.position.x, 3);
        Run(30);
        // The turtle in the map does not kill the player during 30 frames after the clear.
        Assert.False(Player._dead);
        Assert.Contains("gameclear", Drawn());
        Assert.Contains("Ｚで次のステージ", Drawn());
        string next = Player.nextstage;
        // With nextstage null or empty, Z leaves the scene and Player in place. Restoring the
        // stage's value makes Z load the title.
        Player.nextstage = null;
        Run(1, KeyCode.Z);
        Assert.NotNull(Player);
        Player.nextstage = "";
        Run(1, KeyCode.Z);
        Assert.NotNull(Player);
        Player.nextstage = next;
        Run(1, KeyCode.Z);
        Assert.Equal(Rabbit.Title, Application.loadedLevelName);
    }

    [Fact]
    public void EscapeGoesToTheTitle() {
        Stage("R");
        Run(1, KeyCode.Escape);
        Assert.Equal(Rabbit.Title, Application.loadedLevelName);
    }

    [Fact]
    public void WaterSwitchTogglesItsRiverSiblingsForRabbitsOnly() {
        Stage("Rswgb");
        Water water = Find<Water>("Water");
        Run(1, KeyCode.RightArrow);
        Run(1);
        Assert.Equal("switch down", Find<SpriteRenderer>("WaterSwitch").sprite.name);
        Assert.Equal("gate open", Find<SpriteRenderer>("WaterGate").sprite.name);
        Assert.Equal("bridge watered", Find<SpriteRenderer>("Bridge").sprite.name);
        // For eight frames the river collider stays on while its alpha drops below 0.3. It turns
        // off on the ninth frame.
        Run(8);
        Assert.True(water.GetComponent<BoxCollider2D>().enabled);
        Assert.True(water.GetComponent<SpriteRenderer>().color.a < 0.3f);
        Run(1);
        Assert.False(water.GetComponent<BoxCollider2D>().enabled);
        // Stepping left and hopping back onto the switch presses it a second time, which closes
        // the gate and brings the water back at full alpha.
        Run(1, KeyCode.LeftArrow);
        Run(12);
        Run(1, KeyCode.RightArrow);
        Run(20);
        Assert.Equal("switch up", Find<SpriteRenderer>("WaterSwitch").sprite.name);
        Assert.Equal("gate closed", Find<SpriteRenderer>("WaterGate").sprite.name);
        Assert.True(water.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1, water.GetComponent<SpriteRenderer>().color.a);

        // A second switch pressed while the water still fades turns the fade back.
        Stage("Rssw");
        // The rabbit's t is set to 2 before holding Right, and the test relies on that value for
        // this case.
        Find<RabbitStarter>("RabbitStarter").rabbit.GetComponent<Rabbit>().t = 2;
        Run(8, KeyCode.RightArrow);
        water = Find<Water>("Water");
        Run(20);
        Assert.True(water.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1, water.GetComponent<SpriteRenderer>().color.a);

        // With no R in the map, a turtle moves over the switch for 40 frames and the switch stays
        // up.
        Stage(">s");
        Run(40);
        Assert.Equal("switch up", Find<SpriteRenderer>("WaterSwitch").sprite.name);
    }

    [Fact]
    public void TurtleTurnsAtMarkersAndWalls() {
        Stage("W>..MW", "WWWW.W");
        // The marker is set to BACK, which makes the turtle turn back at it.
        Find<Maton>("Maton").itag2 = Maton.Direction.BACK;
        Transform turtle = GameObject.Find("Turtle").transform;
        Run(1);
        // One frame moves the turtle 0.02, from the tile at 0.32 to 0.34.
        Assert.Equal(0.34f, turtle.position.x, 3);
        float[] turns = new float[3];
        for (int i = 0; i < 3; i++) {
            float before = turtle.rotation.eulerAngles.z;
            // This waits up to 200 frames for the z rotation to change and records each of the
            // three turns.
            for (int frame = 0; frame < 200 && turtle.rotation.eulerAngles.z == before; frame++) {
                Run(1);
            }
            turns[i] = turtle.rotation.eulerAngles.z;
        }
        // The turns come out as 90, 270 and then 180 degrees, and the turtle ends at (1.28,
        // -0.02).
        Assert.Equal(new float[] { 90, 270, 180 }, turns);
        Assert.Equal(new Vector3(1.28f, -0.02f, 0), turtle.position);
    }

    [Fact]
    public void TurtleDoesNotTurnAgainWithinFiveFrames() {
        Stage("W>S");
        Transform turtle = GameObject.Find("Turtle").transform;
        Run(2);
        Assert.Equal(90, turtle.rotation.eulerAngles.z);
        // The stone ahead turns the turtle once. Eight more frames bring no second turn, and it
        // stays short of 0.16.
        Run(8);
        Assert.Equal(90, turtle.rotation.eulerAngles.z);
        Assert.True(turtle.position.x < 0.16f);
    }

    [Fact]
    public void MapParentExplodesOnAAndDReloadsTest() {
        Stage("W~S");
        // After A, every map child is no longer kinematic and has a nonzero x velocity. After D,
        // every child is kinematic again.
        Run(1, KeyCode.A);
        Assert.All(GameObject.Find("MapParent").transform.Cast<Transform>(), child => {
            Assert.False(child.GetComponent<Rigidbody2D>().isKinematic);
            Assert.NotEqual(0, child.GetComponent<Rigidbody2D>().velocity.x);
        });
        Run(1, KeyCode.D);
        Assert.All(GameObject.Find("MapParent").transform.Cast<Transform>(), child => Assert.True(child.GetComponent<Rigidbody2D>().isKinematic));
    }
}
