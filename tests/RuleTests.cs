/*
 * Checks the rules the game tests rely on. It calls the spawner directly at each level after
 * destroying the live microbes, then presses the zoom buttons beyond the top and bottom levels.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameTests;

// The rules that the jobs rest on.
public class RuleTests
{
    [Fact]
    public void EachZoomLevelSpawnsItsOwnNumbers()
    {
        Start();
        var spawner = GameObject.Find("Spawner").GetComponent<MicrobeSpawner>();
        foreach (var (level, min, max) in new[] { (4, 0, 10), (3, 11, 20), (2, 21, 28), (1, 29, 38) })
        {
            foreach (var m in Microbes()) Object.Destroy(m);
            Zooming.ZoomLevel = level;
            // Each level's clones must span exactly its own range, for example 11 to 20 at level
            // 3.
            spawner.Zoom(42, 24, 1000);
            var numbers = Microbes().Select(Num).ToList();
            Assert.Equal((min, max), (numbers.Min(), numbers.Max()));
        }
    }

    [Fact]
    public void ZoomStopsAtLevelsFiveAndOne()
    {
        Start(4);
        Program.Run("press ZoomIn");
        Assert.Equal(1f, Slider(), 3);
        Program.Run("wait 700");
        Program.Run("press ZoomIn");
        Assert.Equal(5, Zooming.ZoomLevel);
        Assert.False(Spinning());
        Start();
        Program.Run("press ZoomOut");
        Assert.Equal(1, Zooming.ZoomLevel);
        Assert.Equal(0.2f, Slider(), 3);
        Assert.False(Spinning());
    }
}
