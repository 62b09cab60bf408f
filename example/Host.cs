// Plays the Unity player's part: builds the level's scene, attaches the scripts and plays frames at
// 60 a second with the keys read from standard input, one line a step.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host
{
    public const string LevelName = "Level1";
    /// <summary>
    /// Objects in the order Build adds them; messages and contact checks follow this order, so the
    /// player, added last, is handled after all the rest.
    /// </summary>
    private static List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Colliders that overlapped the player's box on the previous frame; only colliders missing
    /// from here raise an enter event.
    /// </summary>
    private static List<Collider> touching = new List<Collider>();
    /// <summary>
    /// Whether space was held on the previous frame; it carries over from one Step call to the
    /// next.
    /// </summary>
    private static bool spaceHeld;

    public static void Main()
    {
        Build();
        string line;
        // The level is checked before a line is read, so a level load stops play without consuming
        // more input.
        while (Application.loadedLevelName == LevelName && (line = Console.ReadLine()) != null)
        {
            Step(line);
        }
    }

    // Each gate lands the player one unit higher, so what follows it sits higher.
    public static void Build()
    {
        // Loading empties the scene, so Build can run again for a fresh level.
        Application.LoadLevel(LevelName);
        Time.deltaTime = 1f / 60;
        objects.Clear();
        touching.Clear();
        // The Level root is not in objects, so it gets no messages and has no collider; Add looks
        // it up by name, so it has to exist first.
        new GameObject("Level");
        Add("Floor", 0, 0, false).GetComponent<Collider>().size = new Vector3(100, 1, 1);
        Add("Rotator", -4, 1, false);
        Add("Block", -6, 3, false, typeof(Rigidbody), typeof(rotatingStubborn));
        Add("Gate11", 3, 1, true, typeof(Teleportation));
        Add("Gate12", 10, 1, true, typeof(Teleportation));
        Add("Gate21", 12, 2, true, typeof(Teleportation));
        Add("Gate22", 18, 2, true, typeof(Teleportation));
        Add("Entrance", 20, 3, true, typeof(EntranceTrigger));
        Add("Trap1", 24, 3, null);
        Add("Trap2", 27, 3, true, typeof(EntranceTrigger));
        Add("Trap3", 31, 3, null);
        Add("WallTrigger", 34, 3, true, typeof(wallTriggerControl));
        for (var i = 48; i <= 54; i++)
        {
            Add("Box0" + i, 36, i - 43, false);
        }
        Add("Exit", 40, 3, true, typeof(ExitGame));
        // Added last and without a parent, so turning the Level does not carry the player with it.
        Add("Player", 0, 1, false, typeof(Rigidbody), typeof(player_control));
        // Start goes out only after every object exists, so a Find in any Start sees the whole
        // level.
        Send("Start");
    }

    // Every object but the player is under the Level; where trigger is null, it has no collider.
    private static GameObject Add(string name, float x, float y, bool? trigger, params Type[] components)
    {
        var o = new GameObject(name);
        o.transform.parent = name == "Player" ? null : GameObject.Find("Level").transform;
        o.transform.position = new Vector3(x, y, 0);
        if (trigger != null)
        {
            ((Collider)o.AddComponent(typeof(Collider))).isTrigger = trigger.Value;
        }
        foreach (var c in components)
        {
            o.AddComponent(c);
        }
        objects.Add(o);
        return o;
    }

    public static void Step(string line)
    {
        // A capitalised word is sent to the player before any frame runs, a number sets the frame
        // count (the last one wins, default one), and all words stay in the key list: "Invert
        // right 12" sends Invert, then runs 12 frames holding right.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var player = GameObject.Find("Player");
        var frames = 1;
        foreach (var w in words)
        {
            if (char.IsUpper(w[0]))
            {
                player.SendMessage(w);
            }
            frames = int.TryParse(w, out var n) ? n : frames;
        }
        for (var f = 0; f < frames && Application.loadedLevelName == LevelName; f++)
        {
            Frame(words);
        }
        if (Application.loadedLevelName != LevelName)
        {
            Console.WriteLine("Loaded " + Application.loadedLevelName);
            return;
        }
        var turn = GameObject.Find("Level").transform.rotation;
        var health = player.GetComponent<player_control>().health;
        // For a turn a about z, the quaternion holds z = sin(a/2) and w = cos(a/2), so Atan2 gives
        // a/2 in radians and × 360/π gives degrees: a 90° turn has z = w ≈ 0.707, Atan2 = π/4,
        // printed 90.
        Console.WriteLine($"Player at {player.transform.position}, health {health}, velocity {Body(player).velocity}; Level turned {Math.Atan2(turn.z, turn.w) * 360 / Math.PI:0.#} degrees");
        foreach (var o in objects.Where(o => o != player && Body(o) != null))
        {
            Console.WriteLine($"{o.name} useGravity {Body(o).useGravity}");
        }
    }

    private static Rigidbody Body(GameObject o) => o.GetComponent<Rigidbody>();

    // Unity's order: input, FixedUpdate, the contacts that the player's box begins, Update.
    private static void Frame(string[] keys)
    {
        Input.keysHeld = keys;
        // Jump is down only when space is held now but was not on the previous frame, even across
        // Step calls: "space 3" gives Jump on its first frame only.
        Input.buttonsDown = keys.Contains("space") && !spaceHeld ? new[] { "Jump" } : new string[0];
        spaceHeld = keys.Contains("space");
        Send("FixedUpdate");
        var player = GameObject.Find("Player");
        var box = player.GetComponent<Collider>();
        var now = objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null && c != box && Overlaps(box, c)).ToList();
        // Only colliders new this frame fire, so staying on a trigger fires it once, while
        // stepping off and back on fires it again.
        foreach (var c in now.Except(touching))
        {
            Console.WriteLine("Player touches " + c.gameObject.name);
            if (c.isTrigger)
            {
                c.gameObject.SendMessage("OnTriggerEnter", box);
            }
            else
            {
                player.SendMessage("OnCollisionEnter", new Collision { gameObject = c.gameObject });
            }
        }
        touching = now;
        // A trigger may have loaded another level; Update is then skipped.
        if (Application.loadedLevelName == LevelName)
        {
            Send("Update");
        }
    }

    private static void Send(string message) => objects.ForEach(o => o.SendMessage(message));

    /// <summary>
    /// Boxes are centred on each position and aligned to the world axes, whatever their rotation;
    /// they overlap only when every axis gap is strictly under half the summed sizes. For the
    /// player at y 1 on the floor at y 0: 1 × 2 = 2 is not under 1 + 1, so there is no contact.
    /// </summary>
    private static bool Overlaps(Collider a, Collider b)
    {
        Vector3 d = a.transform.position - b.transform.position, s = a.size + b.size;
        return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
    }
}
