// Stands in for the Unity player and the scenes' files, which are not part of this source: it builds
// the game's three scenes in code, with just what the scripts look up, and plays them on the
// stand-in engine from keys typed at standard input, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Register gives the engine one builder for each scene name, plus a teleport block kept outside
/// every scene as a prefab. Main then queues the menu and runs one frame, so the menu exists before
/// the first command is read. An accepted line presses Z for one frame, holds one arrow for some
/// seconds, or waits. A rejected line prints the usage text instead. After each accepted line,
/// Status prints the scene, the game time, the active texts and canvas groups and, once a Player
/// exists, its position, turn, animation, items, prompt, camera, shown sprites and ground tiles.
/// </summary>
public static class Example
{
    /// <summary>
    /// Set by the wrapper in Add when the engine runs a builder at the end of a frame, so it names
    /// the scene whose objects are running.
    /// </summary>
    static string scene;
    /// <summary>
    /// The command words for the keys that Input.GetAxisRaw reads from Engine.held.
    /// </summary>
    static readonly Dictionary<string, KeyCode> arrows = new Dictionary<string, KeyCode>
    {
        ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow,
    };

    public static void Main()
    {
        Register();
        SceneManager.LoadScene("Menu");
        // LoadScene only queues the name, and the menu is built at the end of this frame.
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds = 0;
            // True only for exactly two words whose second word parses in the invariant culture.
            // "wait 0.5" counts, but "wait 0,5" and a bare "wait" fall through to the usage line.
            bool timed = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
            if (words.Length == 1 && words[0] == "z")
                Engine.Press(KeyCode.Z);
            else if (timed && words[0] == "wait")
                Engine.Run(seconds);
            else if (timed && arrows.ContainsKey(words[0]))
                Hold(arrows[words[0]], seconds);
            else
            {
                Console.WriteLine("usage: left|right|up|down SECONDS, wait SECONDS or z");
                // A rejected line prints no status.
                continue;
            }
            Console.WriteLine(Status());
        }
    }

    public static void Hold(KeyCode key, float seconds)
    {
        // The key stays down for every frame of the run. Run rounds the seconds to frames at 60 a
        // second, so 0.5 s is 30 frames. Clear then empties the whole set, so no key stays down
        // after the command.
        Engine.held.Add(key);
        Engine.Run(seconds);
        Engine.held.Clear();
    }

    public static void Register()
    {
        Add("Menu", Menu);
        Add("Prologue", Prologue);
        Add("SampleScene", SampleScene);
        // AddAsset takes the block out of the running objects, so Resources.Load can hand it out
        // as a prefab that is in no scene.
        GameObject block = Make("Teleportblock");
        Trigger(block);
        block.AddComponent<Teleport>();
        Engine.AddAsset("Teleportblock", block);
    }

    static void Add(string name, Action build) => Engine.scenes[name] = () => { scene = name; build(); };

    static void Menu()
    {
        GameObject title = Make("Title");
        title.AddComponent<Text>().text = "Press Z to start";
        title.AddComponent<menuscript>().scenename = "Prologue";
    }

    static void Prologue()
    {
        GameObject story = Make("Story");
        story.AddComponent<Text>();
        story.AddComponent<mollyprologue>().s = "Molly woke up alone. The house was quiet.";
    }

    static void SampleScene()
    {
        // Tagged MainCamera so that Camera.main finds it.
        Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        Make("Fader").AddComponent<CanvasGroup>().gameObject.AddComponent<Fade>();
        Make("UIC").AddComponent<CanvasGroup>().alpha = 0;
        Make("DialogueText").AddComponent<Text>();
        Make("ActionPrompt", 0, 0, "ui");
        GameObject block = Make("ScriptBlock");
        block.AddComponent<DialogueWindow>().textspeed = 0.03f;
        block.AddComponent<Interact>();

        // Among the objects built here only the player has a Rigidbody. The engine fires trigger
        // messages only for pairs that include one, so the areas, things and tiles below react
        // only to the player.
        GameObject player = Make("Player", 27, 0, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<Player>();
        // Made at the player's x before it is parented, so its offset to the player is zero.
        GameObject model = Make("PlayerModel", 27, 0, "playermodel", player.transform);
        Make("PlayerAnim", 27, 0, "playeranim", model.transform).AddComponent<Animator>();
        Make("GroundHook", 0, 0, "groundhook");
        Make("Ground").AddComponent<ground>();

        // Molly's (10, 2, 10) box around x 29.5 overlaps the player's unit box while x is strictly
        // between 24 and 35, so the player starts inside it at 27.
        Area("molly", 29.5f, new Vector3(10, 2, 10));
        // Things keep the unit box, so the player touches one only when within 1 of it on both x
        // and z. At x 28.2, the painting at 29 is 0.8 away and touched.
        Thing("painting1", 29, 0);
        Thing("chadsbed", 27, 2);
        Objects hammer = Thing("hammer", 25, 0);
        hammer.isitem = true;
        hammer.itemid = 1;
        Thing("door", 27, -2).gameObject.AddComponent<Door>().newPosition = Make("Hall").transform;

        // Touched while |x| is under 6.5 and |z| under 3.5, which covers both the trap at 3 and
        // the tile at -3.
        Area("random", 0, new Vector3(12, 2, 6));
        GroundType trap = Tile("trap", GroundType.MyType.TRAP, 3);
        // The target is the player's starting point, x 27.
        trap.teleportTarget = Make("TrapTarget", 27, 0).transform;
        Make("TrapSprite", 3, 0, "Untagged", trap.transform).AddComponent<SpriteRenderer>().enabled = false;
        Tile("tile", GroundType.MyType.GROUND, -3);
    }

    // At (x, 0, z).
    static GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged", Transform parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, 0, z);
        // The position is set before the parent, and the parent setter keeps the world position,
        // so x and z stay world coordinates.
        go.transform.parent = parent;
        return go;
    }

    static Collider Trigger(GameObject go)
    {
        Collider c = go.AddComponent<Collider>();
        c.isTrigger = true;
        return c;
    }

    static void Area(string name, float x, Vector3 size)
    {
        GameObject go = Make(name, x);
        Trigger(go).size = size;
        go.AddComponent<areamanager>().areaname = name;
    }

    static Objects Thing(string tagg, float x, float z)
    {
        GameObject go = Make(tagg, x, z);
        Trigger(go);
        Objects ob = go.AddComponent<Objects>();
        ob.interactable = true;
        ob.tagg = tagg;
        return ob;
    }

    static GroundType Tile(string name, GroundType.MyType type, float x)
    {
        GameObject go = Make(name, x);
        Trigger(go);
        GroundType tile = go.AddComponent<GroundType>();
        tile.imA = type;
        return tile;
    }

    // One line of what a screen would show.
    static string Status()
    {
        List<string> parts = new List<string> { scene + " t=" + F(Engine.time) };
        foreach (Text t in Engine.Running<Text>())
            parts.Add("text \"" + t.text + "\"");
        foreach (CanvasGroup cg in Engine.Running<CanvasGroup>())
            parts.Add(cg.gameObject.name + " alpha " + F(cg.alpha));
        GameObject player = GameObject.Find("Player");
        // Only SampleScene has a Player. In the menu and the prologue the line ends after the
        // texts.
        if (player)
        {
            Transform model = GameObject.FindGameObjectWithTag("playermodel").transform;
            parts.Add("player " + V(player.transform.position) + " model " + V(model.rotation.eulerAngles) + " "
                + player.GetComponentInChildren<Animator>().state + " items [" + string.Join(", ", player.GetComponent<Player>().items) + "]");
            // Searched in Engine.objects directly because FindGameObjectWithTag skips inactive
            // objects, and the prompt is inactive while hidden.
            parts.Add("prompt " + (Engine.objects.Find(o => o.tag == "ui").activeInHierarchy ? "shown" : "hidden"));
            Transform camera = Camera.main.transform;
            parts.Add("camera " + V(camera.position) + (camera.parent == player.transform ? " follows the player" : " fixed"));
            parts.Add("sprites shown " + Engine.Running<SpriteRenderer>().FindAll(s => s.enabled).Count);
            parts.Add("tiles " + Engine.objects.FindAll(o => o.tag == "ground").Count);
        }
        return string.Join(" | ", parts);
    }

    /// <summary>
    /// At most two decimals in the invariant culture: 2.45 prints as "2.45", 1.0 as "1" and 0.333
    /// as "0.33".
    /// </summary>
    static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    static string V(Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
}
