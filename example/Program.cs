// The start: does Unity's part. It builds the game's scene in code (scenes are not written), runs the
// frames and hands the game typed commands, one a line, from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Layer of standingFloor. The players' ground masks are 1 &lt;&lt; 8 = 256, and OverlapCircle
    /// skips objects whose layer bit is not in the mask, so objects left on layer 0 never count as
    /// ground.
    /// </summary>
    const int Ground = 8;

    // The screens and backdrops that show when the scene loads; every other one starts hidden.
    static readonly string[] shownAtLoad = { "MainScreen", "startingGreenValley", "playingGreen", "soundOn", "soundOff" };

    public static void Main()
    {
        // Builds and wakes the scene but runs no frame, so Start waits for the first key or frames
        // command.
        Host.Load(Build);
        string line;
        // Ends at end of input or once a script calls Application.Quit; quitting is checked before
        // reading, so no line is taken after a quit.
        while (!Host.quitting && (line = Console.ReadLine()) != null)
        {
            // A missing word, an unknown object or a number that does not parse prints its
            // message, and reading goes on.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        // The Set calls only change the prefs in memory; this writes them to the file.
        PlayerPrefs.Save();
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                // The object defaults to GUIManager. A handler's return value is printed, e.g.
                // "CheckInternet: True", while a void handler gives null and prints nothing.
                var result = Host.Click(Find(words.Length > 2 ? words[2] : "GUIManager"), words[1]);
                if (result != null) Console.WriteLine(words[1] + ": " + result);
                break;
            case "key":
                // Two frames: the key reads as down in the first and as up in the second. Escape
                // matches only the lowercase name escape.
                Host.PressKey(words[1]);
                Host.Frame();
                Host.Frame();
                break;
            case "frames":
                for (int i = int.Parse(words[1]); i > 0 && !Host.quitting; i--) Host.Frame();
                break;
            case "touch":
                Host.Touch(Find(words[1]), Find(words[2]));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("commands: click HANDLER [OBJECT], key NAME, frames N, touch A B, show");
                break;
        }
    }

    /// <summary>
    /// Turns Host.Find's null for an unknown path into a readable error.
    /// </summary>
    static GameObject Find(string path) => Host.Find(path) ?? throw new ArgumentException("no object " + path);

    static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

    // The screen: what is active, every text, the gauges, the player and the camera.
    static void Show()
    {
        // Every GameObject adds itself to Host.objects, children included, so each active one is
        // listed by its full path; objects with a Text go to the next line instead.
        Console.WriteLine("active: " + string.Join(" ", Host.objects.Where(g => g.activeInHierarchy && g.GetComponent<Text>() == null).Select(Path)));
        Console.WriteLine("texts: " + string.Join(" ", Host.objects.Select(g => g.GetComponent<Text>()).Where(t => t != null).Select(t => t.gameObject.name + "=" + t.text)));
        var gui = GUIManager.Instance;
        var jet = Find("jetGauge").GetComponent<Slider>();
        Console.WriteLine($"health: {gui.healthSlider.value:0.##} {gui.healthColor.color}  jet: {jet.value:0.##} {Find("jetGauge/jetFill").GetComponent<Image>().color}");
        // Both players start inactive, so no player line is printed before a character is chosen.
        var player = new[] { gui.player, gui.playerBenny }.FirstOrDefault(p => p.activeSelf);
        if (player != null)
        {
            var body = player.GetComponent<Rigidbody2D>();
            Console.WriteLine($"{player.name}: position {player.transform.position} velocity {body.velocity} gravity {body.gravityScale} " +
                $"onGround {player.GetComponent<Controls>().onGround} Ground {player.GetComponent<Animator>().GetBool("Ground")}");
        }
        Console.WriteLine($"camera x: {Find("camera").transform.position.x:0.##}  settings animation: {gui.settingbg.GetComponent<Animator>().played}");
    }

    /// <summary>
    /// The parent is set first, so x and y are world positions stored relative to it. Make is
    /// called only while Build runs, when SetActive sends no Awake.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.position = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    static Collider2D Solid(GameObject g, float width = 1, float height = 1)
    {
        var c = g.AddComponent<BoxCollider2D>();
        c.size = new Vector2(width, height);
        return c;
    }

    // A pickup: a trigger with a sprite, hidden and disabled once taken.
    static GameObject Pickup(string name, string tag, float x)
    {
        var g = Make(name, x: x, tag: tag);
        g.AddComponent<SpriteRenderer>();
        Solid(g).isTrigger = true;
        return g;
    }

    static GameObject Player(string name, GameObject jetGauge)
    {
        // Inactive, so Host.Load skips its Awake until it is turned on.
        var p = Make(name, active: false);
        p.AddComponent<Rigidbody2D>();
        p.AddComponent<Animator>();
        Solid(p);
        var feet = Make("feet", p, y: -0.5f);
        Solid(feet, 1, 0.1f);
        feet.AddComponent<FeetCollider>();
        Make("jetpack2", p, active: false);
        var controls = p.AddComponent<Controls>();
        controls.run = Make("run", p);
        controls.idle = Make("idle", p);
        // Both players share one gauge and its jetFill child, so jetGauge must be built before
        // them.
        controls.SliderParent = jetGauge;
        controls.JetSlider = jetGauge.GetComponent<Slider>();
        controls.fill = jetGauge.transform.Find("jetFill").GetComponent<Image>();
        controls.grounder = feet.transform;
        controls.ground = 1 << Ground;
        // At y 0 the feet are at -0.5, the floor's top edge (centre -1, height 1), so the box
        // distance is 0, within 0.2, and the player counts as grounded.
        controls.radius = 0.2f;
        var control2 = p.AddComponent<Control2>();
        control2.groundCheck = feet.transform;
        control2.whatIsGround = 1 << Ground;
        p.AddComponent<AppearTheJet>();
        return p;
    }

    // The scene, with every inspector field the scripts read wired.
    public static void Build()
    {
        // Made first, so its Awake comes first in Host.Load's wake pass, which follows creation
        // order.
        var sounds = Make("SoundManager").AddComponent<SoundManager>();
        sounds.musicSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.soundSource = sounds.gameObject.AddComponent<AudioSource>();
        // Each clip is named after its field without Clip, so coinClip prints as "sound: coin".
        foreach (var f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(sounds, new AudioClip { name = f.Name.Replace("Clip", "") });

        var jetGauge = Make("jetGauge", active: false);
        jetGauge.AddComponent<Slider>();
        Make("jetFill", jetGauge).AddComponent<Image>();
        var bunny = Player("bunny", jetGauge);
        var benny = Player("benny", jetGauge);

        // The only object on layer Ground; 100000 wide so that a long run stays over it.
        var floor = Make("standingFloor", y: -1, tag: "Collide Floor");
        floor.layer = Ground;
        Solid(floor, 100000, 1);
        Solid(Make("lowerFloor", y: -20, tag: "Lower Collider Floor"), 100000, 1);
        Solid(Make("tile1", x: 30, y: -1, tag: "Tile"));
        Solid(Make("destroyer", x: -20)).gameObject.AddComponent<FloorDestroy>();
        Pickup("coin1", "coin", 10);
        Pickup("coin2", "coin", 12);
        Pickup("carrot1", "Carrot", 20);
        Pickup("Carrot2", "Carrot", 22);
        Pickup("worm1", "Worm", 40);
        var jetMagnet = Make("jetMagnet", x: 50, tag: "JetMagnet");
        jetMagnet.AddComponent<SpriteRenderer>();
        jetMagnet.AddComponent<CircleCollider2D>().isTrigger = true;
        Make("sprite", jetMagnet).AddComponent<SpriteRenderer>();

        var camera = Make("camera").AddComponent<CameraFollow>();
        camera.transform.position = new Vector3(0, 0, -10);
        camera.player = bunny.transform;
        camera.player1 = benny.transform;
        Make("snowSwitch").AddComponent<CheckLevelForSwitchOn>().snow = Make("snow", active: false);

        var gui = Make("GUIManager").AddComponent<GUIManager>();
        gui.player = bunny;
        gui.playerBenny = benny;
        gui.standingFloor = floor;
        gui.settingbg = Make("settingbg");
        gui.settingbg.AddComponent<Animator>();
        gui.healthSlider = Make("healthBar").AddComponent<Slider>();
        gui.healthColor = Make("healthFill", gui.healthSlider.gameObject).AddComponent<Image>();
        gui.rateURL = "https://example.com/rate";
        gui.moreURL = "https://example.com/more";
        // playerBunny stays empty: no script reads it.
        foreach (var f in typeof(GUIManager).GetFields().Where(f => f.Name != "playerBunny"))
        {
            // Null GameObject fields get a new root object named after the field, shown only if it
            // is listed in shownAtLoad; fields wired above are kept. Every Text field gets a fresh
            // object with a Text.
            if (f.FieldType == typeof(GameObject) && f.GetValue(gui) == null)
                f.SetValue(gui, Make(f.Name, active: shownAtLoad.Contains(f.Name)));
            else if (f.FieldType == typeof(Text))
                f.SetValue(gui, Make(f.Name).AddComponent<Text>());
        }
    }
}
