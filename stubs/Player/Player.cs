// Stand-in for the Unity player: sets up the scene that the editor would have saved, calls each
// script's Start and Update as Unity does, passes the keyboard in and draws the sprites as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Player
{
    private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    // the drawn grid, set by the scene: the cell in world units, then the left, right, bottom and top cells
    private static float cellX, cellY, left, right, bottom, top;

    // the game's scene: one object with generateScene
    public static generateScene Game()
    {
        GameObject.all.Clear();
        (cellX, cellY, left, right, bottom, top) = (0.71f, 0.6f, -16.5f, 6.5f, -6f, 16f);
        generateScene game = new GameObject("scene").AddComponent<generateScene>();
        game.background = new Sprite('.');
        game.player = new Sprite('o');
        game.food = new Sprite('*');
        game.wall = new Sprite('#');
        game.speed = 10;
        return game;
    }

    // the prototype's scene: a tunnel marker, the head with headMovement, the apple with Food
    public static headMovement Prototype()
    {
        GameObject.all.Clear();
        (cellX, cellY, left, right, bottom, top) = (0.42f, 0.42f, -20f, 20f, -8f, 8f);
        GameObject marker = Drawn("tunnel", '+');
        headMovement head = Drawn("head", '@').AddComponent<headMovement>();
        head.obj = marker;
        Drawn("apple", '*').AddComponent<Food>();
        return head;
    }

    private static GameObject Drawn(string name, char character)
    {
        GameObject obj = new GameObject(name);
        obj.AddComponent<SpriteRenderer>().sprite = new Sprite(character);
        return obj;
    }

    // one frame with these keys down: Start on the scripts not started yet, then Update on each
    public static void Frame(params KeyCode[] keys)
    {
        Input.before = Input.down;
        Input.down = new HashSet<KeyCode>(keys);
        // Updates run in the order the objects and then their components were made, which Unity
        // does not promise. The list is taken once, so a script added during this frame starts
        // only in the next.
        List<MonoBehaviour> scripts = GameObject.all.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (MonoBehaviour script in scripts)
        {
            if (started.Add(script)) Call(script, "Start");
        }
        foreach (MonoBehaviour script in scripts) Call(script, "Update");
    }

    private static void Call(MonoBehaviour script, string name)
    {
        script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
    }

    // every sprite as its character on the scene's grid, later objects over earlier ones
    public static string Draw()
    {
        char[][] rows = new char[(int)(top - bottom) + 1][];
        for (int r = 0; r < rows.Length; r++) rows[r] = new string(' ', (int)(right - left) + 1).ToCharArray();
        foreach (GameObject obj in GameObject.all)
        {
            foreach (SpriteRenderer sprite in obj.components.OfType<SpriteRenderer>().Where(s => s.sprite != null))
            {
                int col = (int)MathF.Round(obj.transform.position.x / cellX - left);
                int row = (int)MathF.Round(top - obj.transform.position.y / cellY);
                if (row >= 0 && row < rows.Length && col >= 0 && col < rows[row].Length) rows[row][col] = sprite.sprite.character;
            }
        }
        return string.Join("\n", rows.Select(r => new string(r)));
    }

    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "prototype") Prototype(); else Game();
        Dictionary<ConsoleKey, KeyCode> keys = new Dictionary<ConsoleKey, KeyCode>
        {
            { ConsoleKey.W, KeyCode.W }, { ConsoleKey.A, KeyCode.A }, { ConsoleKey.S, KeyCode.S }, { ConsoleKey.D, KeyCode.D },
            { ConsoleKey.Spacebar, KeyCode.Space }, { ConsoleKey.Tab, KeyCode.LeftShift }, { ConsoleKey.Enter, KeyCode.Mouse0 },
        };
        Console.Clear();
        string shown = null;
        while (true)
        {
            List<KeyCode> down = new List<KeyCode>();
            while (Console.KeyAvailable)
            {
                if (keys.TryGetValue(Console.ReadKey(true).Key, out KeyCode key)) down.Add(key);
            }
            Frame(down.ToArray());
            string grid = Draw();
            if (grid != shown) Console.Write("\x1b[H" + (shown = grid));
            Thread.Sleep(1000 / 60);
        }
    }
}
