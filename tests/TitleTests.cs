/*
 * Loads the title scene in the constructor. Because xUnit makes a new instance for each test,
 * every test starts from a fresh load with the TittleRabbit transform cached and 20 frames already
 * run. The tests then drive that scene with Run and check walking, jumping, the title fade,
 * quitting, rabbit spawning, the fader tiles, warping, and the random helpers of Director.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : Play {
    Transform rabbit;

    public TitleTests() {
        Engine.Load(Rabbit.Title);
        rabbit = GameObject.Find("TittleRabbit").transform;
        // Ground height and other values the tests read first come from this point, 20 frames
        // after loading.
        Run(20);
    }

    [Fact]
    public void ArrowsWalkFlippingFramesAndTheCameraFollows() {
        SpriteRenderer sprite = rabbit.GetComponent<SpriteRenderer>();
        Run(9, KeyCode.RightArrow);
        // Nine frames at 0.04 each give 0.36. A localScale.x of -1 is the facing used while
        // walking right.
        Assert.Equal(9 * 0.04f, rabbit.position.x, 3);
        Assert.Equal(-1, rabbit.localScale.x);
        Assert.Equal(rabbit.position.x, GameObject.Find("Main Camera").transform.position.x);
        Assert.Equal("walk0", sprite.sprite.name);
        Run(1, KeyCode.RightArrow);
        Assert.Equal("walk1", sprite.sprite.name);
        // Pressing Left for one frame only flips localScale.x to 1, and x stays at 0.36.
        Run(1, KeyCode.LeftArrow);
        Assert.Equal(1, rabbit.localScale.x);
        Assert.Equal(9 * 0.04f, rabbit.position.x, 3);
    }

    [Fact]
    public void ZJumpsOnlyFromTheGround() {
        float ground = rabbit.position.y;
        Run(1, KeyCode.Z);
        Assert.Contains("jump", Played());
        Run(5);
        Assert.True(rabbit.position.y > ground + 0.3f);
        Assert.Equal("jump", rabbit.GetComponent<SpriteRenderer>().sprite.name);
        // A second Z while airborne plays no sound, so it does not start a jump.
        Run(1, KeyCode.Z);
        Assert.Empty(Played());
    }

    [Fact]
    public void TitleFadesInWithTheDistance() {
        Transform title = GameObject.Find("Title").transform;
        SpriteRenderer sprite = title.GetComponent<SpriteRenderer>();
        // Alpha is 0.5 at 2.1 on either side of the title and 1 at 0.5 from it.
        rabbit.position = new Vector2(title.position.x - 2.1f, rabbit.position.y);
        Run(1);
        Assert.Equal(0.5f, sprite.color.a, 3);
        rabbit.position = new Vector2(title.position.x + 2.1f, rabbit.position.y);
        Run(1);
        Assert.Equal(0.5f, sprite.color.a, 3);
        rabbit.position = new Vector2(title.position.x + 0.5f, rabbit.position.y);
        Run(1);
        Assert.Equal(1, sprite.color.a);
    }

    [Fact]
    public void WalkingOffTheLeftEndQuits() {
        for (int i = 0; i < 200 && !Engine.quit; i++) {
            Run(1, KeyCode.LeftArrow);
        }
        Assert.True(Engine.quit);
        // Quitting has happened once the rabbit has fallen to y -2 or lower.
        Assert.True(rabbit.position.y <= -2);
    }

    [Fact]
    public void FactorySpawnsAtItsPercentage() {
        RabbitFactory factory = GameObject.Find("RabbitFactory").GetComponent<RabbitFactory>();
        int spawned = Engine.scene.Count(obj => obj.name == "AutoRabbit");
        // Each frame at 100 percent adds one AutoRabbit and each frame at 0 adds none, so the
        // count grows by exactly 3.
        factory.percentage = 100;
        Run(3);
        factory.percentage = 0;
        Run(3);
        Assert.Equal(spawned + 3, Engine.scene.Count(obj => obj.name == "AutoRabbit"));
    }

    [Fact]
    public void AutoRabbitDriftsInTheAirJumpsOnlyOffAWallAndGoesBelowDeleteY() {
        RabbitFactory factory = GameObject.Find("RabbitFactory").GetComponent<RabbitFactory>();
        factory.percentage = 100;
        Run(1);
        factory.percentage = 0;
        AutoRabbit auto = Engine.scene.Last(obj => obj.name == "AutoRabbit").GetComponent<AutoRabbit>();
        Transform warp = GameObject.Find("WarpPoint").transform;
        auto.firstPosition = new Vector2(warp.position.x + 0.5f, 0);
        auto.percentage = 100;
        Run(8);
        // The auto rabbit moves 0.04 left per frame: 8 × 0.04 = 0.32 from its start at warp x +
        // 0.5.
        Assert.Equal(warp.position.x + 0.5f - 8 * 0.04f, auto.transform.position.x, 3);
        Assert.NotEqual("auto1", auto.GetComponent<SpriteRenderer>().sprite.name);
        Run(1);
        Assert.Equal("auto1", auto.GetComponent<SpriteRenderer>().sprite.name);
        Rigidbody2D body = auto.GetComponent<Rigidbody2D>();
        // Runs until the body moves upward. Whenever the point 0.17 below the rabbit is on the
        // warp collider, the upward velocity must still be absent, so the warp never launches a
        // jump.
        for (int i = 0; i < 100 && body.velocity.y <= 0; i++) {
            Run(1);
            if (Physics2D.OverlapPoint(auto.transform.position + new Vector3(0, -0.17f, 0)) == warp.GetComponent<BoxCollider2D>()) {
                Assert.True(body.velocity.y <= 0);
            }
        }
        Assert.Equal("auto0", auto.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(auto.transform.position.x < warp.position.x - 0.32f);
        // One unit below deleteY, one frame is enough to remove the rabbit from the scene.
        auto.transform.position = new Vector2(0, auto.deleteY - 1);
        Run(1);
        Assert.DoesNotContain(auto.gameObject, Engine.scene);
    }

    [Fact]
    public void FadeAddsATilePerGuiCallInRowsOfTen() {
        Run(1, KeyCode.A);
        Run(23);
        Assert.Equal(24, Engine.gui.Count);
        // After A plus 23 frames there are 24 tiles of 64. Tile 23 is column 23 % 10 = 3 and row
        // 23 / 10 = 2, which gives (192, 128).
        Assert.Equal((new Rect(192, 128, 64, 64), "fader"), Engine.gui[23]);
    }

    [Fact]
    public void WarpLoadsItsSceneForTheRabbitOnly() {
        Transform warp = GameObject.Find("WarpPoint").transform;
        warp.position = new Vector2(0.32f, -1);
        // The warp stays inactive until the title rabbit itself is placed on it.
        Run(1);
        Assert.Equal(Rabbit.Title, Application.loadedLevelName);
        rabbit.position = warp.position;
        Run(1);
        Assert.Equal("Test", Application.loadedLevelName);
    }

    [Fact]
    public void PercentageAndRandomVector() {
        // Checks across 1000 draws that 100 is always true, 0 always false and every vector has
        // length 1 to three places.
        for (int i = 0; i < 1000; i++) {
            Assert.True(Director.Percentage(100));
            Assert.False(Director.Percentage(0));
            Vector2 v = Director.GetRandomVector();
            Assert.Equal(1, v.x * v.x + v.y * v.y, 3);
        }
    }
}
