/*
 * Each test gets a fresh prototype scene, since xUnit makes a new instance per test and
 * Player.Prototype clears the object list; tests then run Player.Frame and compare world positions
 * (cells times 0.42 units) or characters from Player.Draw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// the jobs of the prototype, headMovement and Food, through the player's scene and frame loop
public class PrototypeTests
{
    private headMovement head = Player.Prototype();

    // frames with the keys down in the first
    private static void Frames(int count, params KeyCode[] keys)
    {
        // Keys are down only in the first frame, so GetKeyDown sees one press and later frames
        // send none.
        Player.Frame(keys);
        for (int i = 1; i < count; i++) Player.Frame();
    }

    private static void AssertAt(float x, float y, GameObject obj)
    {
        // Three decimal places absorb float error from multiplying cells by 0.42.
        Assert.Equal(x, obj.transform.position.x, 3);
        Assert.Equal(y, obj.transform.position.y, 3);
    }

    [Fact]
    public void WasdSetTheWayAndTheHeadMovesACellEvery50Frames()
    {
        Frames(49, KeyCode.W);
        AssertAt(0f, 0f, head.gameObject);
        Frames(1);
        AssertAt(0f, 0.42f, head.gameObject);
        Frames(50, KeyCode.D);
        AssertAt(0.42f, 0.42f, head.gameObject);
        Frames(50, KeyCode.S);
        AssertAt(0.42f, 0f, head.gameObject);
        Frames(50, KeyCode.A);
        AssertAt(0f, 0f, head.gameObject);
        // on past the 20 cells to the left, the head stops at the edge of its path
        Frames(50 * 25);
        AssertAt(-20 * 0.42f, 0f, head.gameObject);
        Frames(50, KeyCode.D);
        AssertAt(-19 * 0.42f, 0f, head.gameObject);
    }

    [Fact]
    public void ClickPutsTheTunnelMarkerOnTheCellBehindTheHead()
    {
        Frames(100, KeyCode.W);
        Frames(1, KeyCode.Mouse0);
        AssertAt(0f, 0.42f, head.obj);
        // Draw maps x 0 to column 0/0.42+20 = 20 and y 0.42 to row 8-1 = 7, the grid's top being
        // 8.
        Assert.Equal('+', Player.Draw().Split('\n')[7][20]);
    }

    [Fact]
    public void AppleJumpsToARandomCellEvery50Frames()
    {
        Food apple = GameObject.all.Single(o => o.name == "apple").components.OfType<Food>().Single();
        HashSet<int> cells = new HashSet<int>();
        Frames(1);
        for (int i = 0; i < 20; i++)
        {
            AssertAt(apple.mloc[0] * 0.42f, apple.mloc[1] * 0.42f, apple.gameObject);
            Assert.InRange(apple.mloc[0], -17, 16);
            Assert.InRange(apple.mloc[1], -6, 5);
            // Packs a cell into one int; y stays within -6..5, so (3,-2) gives 298 and no two
            // cells collide.
            cells.Add(apple.mloc[0] * 100 + apple.mloc[1]);
            int[] cell = (int[])apple.mloc.Clone();
            // The apple stays put for 48 frames, and two more close the 50-frame period before the
            // next check.
            Frames(48);
            Assert.Equal(cell, apple.mloc);
            Frames(2);
        }
        Assert.True(cells.Count > 1);
    }
}
