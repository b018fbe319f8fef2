/*
 * Plays the game through Program.Start and Program.Run as a player would, then checks the live
 * objects, texts, static fields and component state that result. Start resets the static unlock
 * table and zoom level before building the Game scene, because those statics survive scene loads
 * and carry over from test to test. For the same shared state, the assembly attribute turns off
 * parallel runs. The small helpers look objects up by name, and each waited or held frame advances
 * the clock by one sixtieth of a second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the start, run through example/'s scenes and commands.
public class GameTests
{
    /// <summary>
    /// Takes a starting zoom level so a test can begin on another level, as the zoom-out test does
    /// from level 2.
    /// </summary>
    internal static void Start(int zoomLevel = 1)
    {
        Bestiary.BestiaryValues = new bool[39];
        Zooming.ZoomLevel = zoomLevel;
        Program.Start();
    }

    internal static GameObject[] Microbes() => GameObject.FindGameObjectsWithTag("Microbes");
    internal static int Num(GameObject microbe) => microbe.GetComponent<MicrobeDetails>().MicrobeNum;
    internal static Vector3 At(string name) => GameObject.Find(name).transform.position;
    /// <summary>
    /// Rounds to two places so float sums compare exactly, for example -7.19999 becomes -7.2.
    /// </summary>
    internal static (double, double) XY(string name) => (Math.Round(At(name).x, 2), Math.Round(At(name).y, 2));
    internal static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    internal static float Scale(string name) => GameObject.Find(name).transform.localScale.x;
    internal static bool Spinning() => GameObject.Find("Hand").GetComponent<HandRotating>().CanSpin;
    internal static float Slider() => GameObject.Find("ZoomBar").GetComponent<Slider>().value;

    [Fact]
    public void StartSpawnsLevelOneMicrobes()
    {
        Start();
        // The spawned count varies from run to run, so only a range is checked.
        Assert.InRange(Microbes().Length, 626, 1001);
        Assert.All(Microbes(), m =>
        {
            Assert.InRange(Num(m), 29, 38);
            Assert.InRange(m.transform.position.x, -42f, 42f);
            Assert.InRange(m.transform.position.y, -24f, 24f);
        });
    }

    [Fact]
    public void ClickingANewMicrobeScoresUnlocksAndSlidesTheCard()
    {
        Start();
        // This is a level-one clone numbered 29 to 38, still locked because Start cleared the
        // table.
        var microbe = Microbes()[0];
        int n = Num(microbe);
        Program.Run("click " + microbe.name);
        // The score is 10 + n, so microbe 31 shows "41".
        Assert.Equal((10 + n).ToString(), Text("ScorePoints"));
        Assert.True(Bestiary.BestiaryValues[n]);
        Assert.Equal(new[] { "Microbe " + n, "Size: placeholder", "Host: placeholder", "Rarity: placeholder", "Fact: placeholder" },
            new[] { "Species", "Size", "Host", "Rarity", "Fact" }.Select(Text));
        // One second later the card has risen from -370 to between 40 and 47.
        Program.Run("wait 60");
        Assert.InRange(At("Card").y, 40f, 47f);
        // A repeat click within that second adds no score. The microbe is still live 290 frames
        // after the first click but gone by 370, with the card back down.
        Program.Run("click " + microbe.name);
        Assert.Equal((10 + n).ToString(), Text("ScorePoints"));
        Program.Run("wait 230");
        Assert.Contains(microbe, Engine.Live);
        Program.Run("wait 80");
        Assert.DoesNotContain(microbe, Engine.Live);
        Assert.InRange(At("Card").y, -370f, -360f);
    }

    [Fact]
    public void ClickingACollectedMicrobeScoresAFifthAndRemovesIt()
    {
        Start();
        var microbe = Microbes().First(m => Num(m) % 5 != 0);
        Bestiary.BestiaryValues[Num(microbe)] = true;
        Program.Run("click " + microbe.name);
        // The score uses integer division: microbe 31 scores 41 / 5 = 8.
        Assert.Equal(((10 + Num(microbe)) / 5).ToString(), Text("ScorePoints"));
        Assert.DoesNotContain(microbe, Engine.Live);
    }

    [Fact]
    public void ZoomingInSpinsGrowsAndRespawnsTheNextLevel()
    {
        Start();
        Program.Run("press ZoomIn");
        // Two presses from level 1 leave the level at 2, so only one of them takes effect here.
        Program.Run("press ZoomIn");
        Assert.Equal(2, Zooming.ZoomLevel);
        // The slider shows level / 5 in these tests: levels 1, 2 and 5 give 0.2, 0.4 and 1.
        Assert.Equal(0.4f, Slider(), 3);
        Assert.True(Spinning());
        Program.Run("wait 290");
        // After 290 frames the spawner has grown to 9 to 10 and still holds level-one numbers. By
        // 310 frames level-two numbers 21 to 28 have replaced them, and by 610 the spin has
        // stopped and the scale is back.
        Assert.InRange(Scale("Spawner"), 9f, 10f);
        Assert.All(Microbes(), m => Assert.InRange(Num(m), 29, 38));
        Program.Run("wait 20");
        Assert.InRange(Microbes().Length, 1250, 2001);
        Assert.All(Microbes(), m => Assert.InRange(Num(m), 21, 28));
        Program.Run("wait 300");
        Assert.False(Spinning());
        Assert.InRange(Scale("Spawner"), 0.3f, 0.6f);
    }

    [Fact]
    public void ZoomingOutShrinksAndRespawnsTheLevelBelow()
    {
        Start(2);
        Program.Run("press ZoomOut");
        Assert.Equal(1, Zooming.ZoomLevel);
        Assert.Equal(0.2f, Slider(), 3);
        Program.Run("wait 10");
        Assert.True(Scale("Spawner") < 0.6f);
        Program.Run("wait 300");
        Assert.InRange(Microbes().Length, 250, 401);
        Assert.All(Microbes(), m => Assert.InRange(Num(m), 29, 38));
    }

    [Fact]
    public void HoldingAKeyMovesTheCameraToItsBounds()
    {
        Start();
        Program.Run("hold left 10");
        // Ten frames move the camera 3 left, that is 0.3 per frame, until it stops near ±33 in x
        // and ±19 in y.
        Assert.Equal(-3f, At("Main Camera").x, 3);
        Program.Run("hold left 200");
        Assert.InRange(At("Main Camera").x, -33.31f, -33f);
        Program.Run("hold right 300");
        Assert.InRange(At("Main Camera").x, 33f, 33.31f);
        Program.Run("hold up 100");
        Assert.InRange(At("Main Camera").y, 19f, 19.31f);
        Program.Run("hold down 200");
        Assert.InRange(At("Main Camera").y, -19.31f, -19f);
    }

    [Fact]
    public void WaitingTurnsTheHandAndRotatesThenDriftsTheMicrobes()
    {
        Start();
        // Animated microbes are those with a number divisible by 3.
        var microbe = Microbes().First(m => m.GetComponent<Movement>().isAnimated).transform;
        var anim = microbe.GetComponent<Animator>();
        int firstTurn = -1, firstMove = -1;
        for (int frame = 0; frame < 330; frame++)
        {
            var (position, rotation, animating) = (microbe.position, microbe.eulerAngles.z, anim.enabled);
            Program.Run("wait 1");
            bool moved = !microbe.position.Equals(position);
            // The microbe moves in exactly those frames in which its Animator is enabled.
            Assert.Equal(animating, moved);
            if (firstTurn < 0 && microbe.eulerAngles.z != rotation) firstTurn = frame;
            if (firstMove < 0 && moved) firstMove = frame;
        }
        Assert.True(firstTurn >= 0 && firstMove >= 0);
        Assert.InRange(firstMove - firstTurn, 70, 74);
        Assert.NotEqual(0f, GameObject.Find("Hand").transform.eulerAngles.z);
    }

    [Fact]
    public void TheBestiaryLaysOutUnlockedMicrobesAndScrolls()
    {
        Start();
        foreach (int n in new[] { 0, 4, 29 }) Bestiary.BestiaryValues[n] = true;
        Program.Run("press Bestiary");
        Assert.Equal("Bestiary", SceneManager.GetActiveScene().name);
        // Only unlocked numbers are laid out, in number order.
        Assert.Equal(new[] { "Microbe0", "Microbe4", "Microbe29" }, Microbes().Select(m => m.name));
        Program.Run("wait 300");
        Assert.Equal((-7.2, 3.5), XY("Microbe0"));
        Assert.Equal((-4.7, 1.5), XY("Microbe4"));
        Assert.Equal((-2.2, -14.5), XY("Microbe29"));
        Assert.Equal(0.15f, Scale("Microbe4"));
        // Holding down leaves the grid at 1.5. Holding up moves it 0.1 per frame, up to a limit of
        // 12.3.
        Program.Run("hold down 10");
        Assert.Equal(1.5f, At("Grid").y);
        Program.Run("hold up 20");
        Assert.Equal(3.5f, At("Grid").y, 3);
        Program.Run("hold up 200");
        Assert.Equal((-4.65, 12.3), XY("Grid"));
    }

    [Fact]
    public void ClickingInTheBestiaryShowsTheCardOnly()
    {
        Start();
        Bestiary.BestiaryValues[7] = true;
        Program.Run("press Bestiary");
        Program.Run("click Microbe7");
        Assert.Equal("Microbe 7", Text("Species"));
        Program.Run("wait 400");
        Assert.NotNull(GameObject.Find("Microbe7"));
        Assert.Equal(-370f, At("Card").y);
    }

    [Fact]
    public void GoingBackCarriesUnlocksAndZoomLevel()
    {
        Start();
        int n = Num(Microbes()[0]);
        Program.Run("click " + Microbes()[0].name);
        Program.Run("press ZoomIn");
        Program.Run("press Bestiary");
        // The unlock table and zoom level are static, so they survive both scene loads.
        Program.Run("press Back");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.True(Bestiary.BestiaryValues[n]);
        Assert.Equal(2, Zooming.ZoomLevel);
        Assert.Equal(0.4f, Slider(), 3);
        Assert.All(Microbes(), m => Assert.InRange(Num(m), 21, 28));
    }

    [Fact]
    public void CloseHidesTheCard()
    {
        Start();
        Program.Run("click " + Microbes()[0].name);
        Program.Run("wait 60");
        Program.Run("press Close");
        Assert.Equal((-60, -370), XY("Card"));
    }

    [Fact]
    public void MistypedLinesSayOneLineAndQuitEndsTheProgram()
    {
        Bestiary.BestiaryValues = new bool[39];
        Zooming.ZoomLevel = 1;
        var output = new StringWriter();
        Console.SetOut(output);
        // "press Quit" prints nothing and sets QuitCalled, so the loop ends before reading "show
        // ZoomBar".
        Console.SetIn(new StringReader("jump\nclick Nobody\npress Quit\nshow ZoomBar\n"));
        Program.Main();
        Assert.Equal(new[] { "No such command or name: jump", "No such command or name: click Nobody" },
            output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void TheHandRarelyReverses()
    {
        Start();
        var hand = GameObject.Find("Hand").transform;
        int changes = 0, last = 0;
        for (int frame = 0; frame < 600; frame++)
        {
            float before = hand.eulerAngles.z;
            Program.Run("wait 1");
            // Maps the angle change to -180..180, so wrapping counts as a small turn: 359 to 1
            // gives (-358 + 540) % 360 - 180 = 2, a positive direction.
            int direction = Math.Sign((hand.eulerAngles.z - before + 540) % 360 - 180);
            if (last != 0 && direction != last) changes++;
            last = direction;
        }
        Assert.True(changes < 60, changes + " changes");
    }
}
