using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Input and the scene are static, as in Unity: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// the jobs of the game, generateScene, through the player's scene and frame loop
public class GameTests
{
    private generateScene game = Player.Game();

    /// <summary>
    /// Reads a non-public instance field of generateScene by name, so renaming that field, or
    /// making it public, breaks the tests that read it.
    /// </summary>
    private T Field<T>(string name)
    {
        return (T)typeof(generateScene).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
    }

    // a copy of a cell the game keeps: headpos, tailPos or foodPos
    private int[] Cell(string name)
    {
        // A copy, so the value taken before a step keeps its numbers even if the game writes into
        // the same array.
        return (int[])Field<int[]>(name).Clone();
    }

    private int[] Head()
    {
        return Cell("headpos");
    }

    // what the grid shows at a cell of the field
    private static char At(string grid, int[] cell)
    {
        // The grid has 23 rows and 24 columns, with the walls at row 0, row 22 and columns 0 and
        // 23. Field row 0 is grid row 21, so cell (0, 0) is drawn at row 21, column 1.
        return grid.Split('\n')[21 - cell[1]][cell[0] + 1];
    }

    private static int Count(string grid, char character)
    {
        return grid.Count(c => c == character);
    }

    // one step of the snake: speed frames, the keys down in the first
    private void Step(params KeyCode[] keys)
    {
        Player.Frame(keys);
        for (int i = 1; i < game.speed; i++) Player.Frame();
    }

    [Fact]
    public void SetUpPlacesFieldWallsSnakeAndFood()
    {
        Player.Frame();
        string grid = Player.Draw();
        Assert.Equal(22 * 21, GameObject.all.Count(o => o.name == "bk"));
        // 24 across the top and 24 across the bottom, plus 21 down each side, gives 90.
        Assert.Equal(90, GameObject.all.Count(o => o.name == "wall"));
        Assert.Equal(new string('#', 24), grid.Split('\n')[0]);
        Assert.Equal(new string('#', 24), grid.Split('\n')[22]);
        Assert.Equal(90, Count(grid, '#'));
        Assert.Equal('o', At(grid, new[] { 0, 0 }));
        Assert.Equal('o', At(grid, new[] { 0, 1 }));
        Assert.Equal(2, Count(grid, 'o'));
        Assert.Equal(1, Count(grid, '*'));
        // The two snake cells and the food are drawn over their background cells.
        Assert.Equal(22 * 21 - 3, Count(grid, '.'));
    }

    [Fact]
    public void AutopilotEatsUpToFullLengthWithoutDying()
    {
        // a step a frame; the shortcuts reach 352 in about 37,000 steps, strictly on the path it takes 50,000
        game.speed = 1;
        // Stops at 352 so the 2,000 frames after it test a full-length snake. The limit of 44,000
        // leaves room above the usual 37,000.
        for (int i = 0; i < 44000 && Field<int>("length") < 352; i++) Player.Frame();
        Assert.Equal(352, Field<int>("length"));
        Assert.Equal(352, Count(Player.Draw(), 'o'));
        Assert.Equal(0, Count(Player.Draw(), '*'));
        for (int i = 0; i < 2000; i++) Player.Frame();
        Assert.False(Field<bool>("gameOver"));
    }

    [Fact]
    public void EatingGrowsAndPlacesNewFoodElseTheTailFollows()
    {
        Player.Frame();
        for (int eaten = 0; eaten < 3;)
        {
            string before = Player.Draw();
            int[] tail = Cell("tailPos"), food = Cell("foodPos");
            Step();
            string after = Player.Draw();
            Assert.Equal(1, Count(after, '*'));
            if (Field<int[]>("headpos").SequenceEqual(food))
            {
                eaten++;
                Assert.Equal(Count(before, 'o') + 1, Count(after, 'o'));
                // The new food is on a cell that showed background before the step, so it is not
                // on the snake.
                Assert.Equal('.', At(before, Field<int[]>("foodPos")));
                Assert.Equal('*', At(after, Field<int[]>("foodPos")));
            }
            else
            {
                Assert.Equal(Count(before, 'o'), Count(after, 'o'));
                // Without eating, the cell the tail left goes back to background.
                Assert.Equal('.', At(after, tail));
            }
        }
    }

    [Fact]
    public void ShiftHandsTheSnakeToWasdThatRefuseATurnStraightBack()
    {
        // off the autopilot from the first frame, Shift held over two, the snake keeps its first way, right
        Player.Frame(KeyCode.LeftShift);
        Step(KeyCode.LeftShift);
        // The snake starts with its head at (0, 1), so one step right reaches (1, 1).
        Assert.Equal(new[] { 1, 1 }, Head());
        Step(KeyCode.W);
        Assert.Equal(new[] { 1, 2 }, Head());
        Step(KeyCode.D);
        Assert.Equal(new[] { 2, 2 }, Head());
        // A straight after D is refused, so the snake goes on right.
        Step(KeyCode.A);
        Assert.Equal(new[] { 3, 2 }, Head());
        Step(KeyCode.S);
        Assert.Equal(new[] { 3, 1 }, Head());
        // W straight after S is refused, so it goes on down.
        Step(KeyCode.W);
        Assert.Equal(new[] { 3, 0 }, Head());
        Step(KeyCode.LeftShift);
        Assert.True(Field<bool>("auto"));
    }

    [Fact]
    public void SpaceKeepsTheAutopilotStrictlyOnItsPath()
    {
        // held over two frames, Space turns it on once
        Player.Frame(KeyCode.Space);
        Player.Frame(KeyCode.Space);
        // For each field cell, an index into dx and dy giving the way the autopilot takes from
        // there.
        int[,] preset = Field<int[,]>("preset");
        for (int i = 0; i < 3000; i++)
        {
            int[] head = Head();
            int dir = preset[head[0], head[1]];
            Step();
            Assert.Equal(new[] { head[0] + Field<int[]>("dx")[dir], head[1] + Field<int[]>("dy")[dir] }, Head());
        }
    }

    [Fact]
    public void GameOverOnBodyOrWallThenSpaceStartsAgain()
    {
        Player.Frame();
        // down onto the tail, Space held from before: the game stays over
        Player.Frame(KeyCode.LeftShift, KeyCode.S);
        for (int i = 1; i < game.speed; i++) Player.Frame(KeyCode.Space);
        Assert.True(Field<bool>("gameOver"));
        // While the game is over, keys do not move the head. It stays on the tail cell it ran
        // into.
        Step(KeyCode.W);
        Assert.Equal(new[] { 0, 0 }, Head());
        // Space was let go during the step before, so this press counts as new.
        Step(KeyCode.Space);
        Assert.False(Field<bool>("gameOver"));
        Assert.False(Field<bool>("followThePath"));
        Assert.Equal(2, Count(Player.Draw(), 'o'));
        // up column 0 into the top wall
        Step(KeyCode.LeftShift, KeyCode.W);
        // Field rows run from 0 to 20. From row 2, 18 steps reach row 20, and the next step runs
        // into the wall.
        for (int i = 0; i < 18; i++) Step();
        Assert.False(Field<bool>("gameOver"));
        Step();
        Assert.True(Field<bool>("gameOver"));
    }
}
