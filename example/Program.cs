// The example does the engine's part for the game's scripts: it builds the level as a loaded scene would, with the
// names and inspector values the scripts expect, then reads standard input a line at a time, "<frames> [KeyCode ...]",
// holds those keys for that many frames and prints a status line.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Clears any earlier scene before building the level, so a second run does not keep old
    /// objects, held keys or the clock; the frame total then adds up over all input lines, so each
    /// status line shows time since start.
    /// </summary>
    public static void Main()
    {
        Engine.Clear();
        Level.Build();
        int frame = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line is skipped, with no frames played, when it is blank, its count is not a
            // non-negative integer, or any later word is not exactly a KeyCode name; the name
            // check is case-sensitive, so "space" is refused while "Space" passes.
            if (words.Length == 0 || !int.TryParse(words[0], out int frames) || frames < 0 || !words.Skip(1).All(Enum.GetNames<KeyCode>().Contains))
            {
                Console.Error.WriteLine("cannot read: " + line);
                continue;
            }
            // Keys are replaced, not added: each line releases the previous line's keys, so "30
            // RightArrow" then "5" runs right for 30 frames and then coasts for 5 with no key
            // held.
            Input.held.Clear();
            Input.held.UnionWith(words.Skip(1).Select(Enum.Parse<KeyCode>));
            for (int i = 0; i < frames; i++)
                Engine.Frame();
            frame += frames;

            // With no orb present, FirstOrDefault gives null and the status shows "none"; with
            // several present, only the first found is printed.
            OrbCollectible orb = UnityEngine.Object.FindObjectsOfType<OrbCollectible>().FirstOrDefault();
            Console.WriteLine("frame {0}: Igor {1} orbs {2}, Ferdinor {3} orbs {4}, orb at {5}", frame,
                At(GameSystem.plateformer.transform), GameSystem.scoreIgor, At(GameSystem.mastermind.transform), GameSystem.scoreFerdinor,
                orb ? At(orb.transform) : "none");
        }
    }

    /// <summary>
    /// Only x and y are printed because the level lies in the z = 0 plane; (-14, 0.5) prints as
    /// "(-14.00, 0.50)", using the current culture's decimal separator.
    /// </summary>
    static string At(Transform transform)
    {
        return string.Format("({0:0.00}, {1:0.00})", transform.position.x, transform.position.y);
    }
}

/// <summary>
/// The level: a floor from x -20 to 20 between two walls, Igor at the start point (-14, 0.5), three block groups at
/// height 4 (x -8, 0 and 7) with Ferdinor on the middle one, and orb spawn points on the floor at x -11, 0 and 11.
/// </summary>
public static class Level
{
    /// <summary>
    /// Everything is created and configured before any frame runs, so the scripts' Awake and Start
    /// in the first Engine.Frame already see the whole level with its inspector values set.
    /// </summary>
    public static void Build()
    {
        new GameObject("GameSystem").AddComponent<GameSystem>();
        Place(new GameObject("StartPoint"), new Vector3(-14, 0.5f, 0));
        // The 40-wide floor centred at y -0.5 has its top at y 0, so a one-unit-tall body rests
        // centred at 0.5, which is Igor's start height.
        Solid("Floor", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 1));
        // Walls one unit thick, centred at x ±20.5, put their inner faces at x ±20, exactly at the
        // floor's ends.
        Solid("WallLeft", new Vector3(-20.5f, 5, 0), new Vector3(1, 10, 1));
        Solid("WallRight", new Vector3(20.5f, 5, 0), new Vector3(1, 10, 1));

        GameObject igor = Place(new GameObject("Igor"), new Vector3(-14, 0.5f, 0));
        Plateformer plateformer = igor.AddComponent<Plateformer>();
        plateformer.jumpForce = 10;
        plateformer.gravity = 45;
        plateformer.acceleration = 50;
        plateformer.deceleration = 50;
        plateformer.maximumRunSpeed = 6;
        // Made a prefab so its Rigidbody2D is not stepped by physics while it waits in the scene's
        // place as deathAnimation.
        GameObject death = Engine.Prefab(new GameObject("Death"));
        death.AddComponent<Rigidbody2D>();
        plateformer.deathAnimation = death.transform;
        igor.AddComponent<Rigidbody>();
        igor.AddComponent<BoxCollider>();
        igor.AddComponent<Animator>();
        Anchor(igor);
        // Centred 1.25 ahead and 1.5 wide, the reach spans 0.5 to 2.0 from Igor's centre, starting
        // at his own edge; while disabled it is left out of physics shapes entirely.
        GameObject attack = Child(igor, "AttackTrigger", new Vector3(1.25f, 0, 0));
        BoxCollider reach = attack.AddComponent<BoxCollider>();
        reach.size = new Vector3(1.5f, 1, 1);
        reach.isTrigger = true;
        reach.enabled = false;
        attack.AddComponent<Attack>();
        // Physics treats the sphere as a box twice its radius wide, 0.5 here; it never pairs with
        // Igor's own collider because both share one root.
        GameObject crush = Child(igor, "Crush", Vector3.zero);
        SphereCollider sphere = crush.AddComponent<SphereCollider>();
        sphere.radius = 0.25f;
        sphere.isTrigger = true;
        crush.AddComponent<CrushCollider>();

        // Each group's top is at y 4.5 and its Block sits at y 5, so Ferdinor placed at (0, 5)
        // stands where BlockB's block is.
        Group("BlockA", new Vector3(-8, 4, 0), new Vector2(0, -3), 1);
        Group("BlockB", new Vector3(0, 4, 0), new Vector2(6, 0), 1.5f);
        Group("BlockC", new Vector3(7, 4, 0), new Vector2(0, 3), 1);
        GameObject ferdinor = Place(new GameObject("Ferdinor"), new Vector3(0, 5, 0));
        ferdinor.AddComponent<Mastermind>();
        ferdinor.AddComponent<BoxCollider>();
        Anchor(ferdinor);

        OrbSpawner spawner = new GameObject("OrbSpawner").AddComponent<OrbSpawner>();
        // Spawn points at y 0.5 are one half-unit above the floor's top.
        spawner.spawnPoints = new[] { -11, 0, 11 }.Select(x => Place(new GameObject("SpawnPoint"), new Vector3(x, 0.5f, 0)).transform).ToArray();
        GameObject orb = Engine.Prefab(new GameObject("Orb"));
        orb.AddComponent<SphereCollider>().isTrigger = true;
        spawner.collectible = orb.AddComponent<OrbCollectible>();

        SoundPlayer sound = new GameObject("SoundManager").AddComponent<SoundPlayer>();
        // Clip names are prefix plus index, so Clips("turc", 3) gives turc0, turc1 and turc2.
        sound.lstClipRythmic.AddRange(Clips("rythmic", 5));
        sound.lstClipMelodyTurc.AddRange(Clips("turc", 3));
        sound.lstClipMelodyDisco.AddRange(Clips("disco", 3));
        sound.lstClipSoundEffect.AddRange(Clips("effect", 18));

        GameObject camera = Place(new GameObject("Camera"), new Vector3(0, 12, -10));
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        GameObject background = Place(new GameObject("Background"), new Vector3(0, 12, 10));
        background.AddComponent<Renderer>();
        background.AddComponent<BackgroundLoop>();
    }

    static GameObject Place(GameObject gameObject, Vector3 position)
    {
        gameObject.transform.position = position;
        return gameObject;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// Having no Rigidbody, these colliders are never moved by the physics step; they only stop
    /// moving bodies.
    /// </summary>
    static void Solid(string name, Vector3 position, Vector3 size)
    {
        Place(new GameObject(name), position).AddComponent<BoxCollider>().size = size;
    }

    /// <summary>
    /// The orbs a player holds circle on this child, above the player.
    /// </summary>
    static void Anchor(GameObject player)
    {
        // The anchor sits 1.5 above the player's centre, one unit above the top of a one-unit
        // body.
        SpinningAnchor anchor = Child(player, "SpinningAnchor", new Vector3(0, 1.5f, 0)).AddComponent<SpinningAnchor>();
        anchor.m_instance = Engine.Prefab(new GameObject("HeldOrb")).transform;
        anchor.m_spinningSpeed = 90;
    }

    /// <summary>
    /// A 2 by 1 group that slides by movementVector; Ferdinor stands on its Block, on top of it.
    /// </summary>
    static void Group(string name, Vector3 position, Vector2 movementVector, float moveTime)
    {
        GameObject group = Place(new GameObject(name), position);
        // Kinematic, so the physics step skips it and the group neither falls nor is stopped by
        // the floor.
        group.AddComponent<Rigidbody>().isKinematic = true;
        group.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
        group.AddComponent<ParentBlock>();
        Block block = Child(group, "Block", new Vector3(0, 1, 0)).AddComponent<Block>();
        block.movementVector = movementVector;
        block.moveTime = moveTime;
    }

    static AudioClip[] Clips(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToArray();
    }
}
