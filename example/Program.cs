// The start: does the host's part. It builds the scenes "Main" and "Game" in code with the values
// the scripts' public fields need, loads "Main", runs frames, and turns typed commands (wait S,
// tap NAME, drag DX, key D, show) into the input and button presses a player would make.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>A button as the scene wires it: what a press calls.</summary>
public class TapButton : MonoBehaviour
{
    /// <summary>
    /// Tap calls this directly when a command names the button's object; each builder binds it to
    /// the scene method that a real press would reach.
    /// </summary>
    public Action onClick;
}

/// <summary>
/// Launch registers the two scene builders and loads Main, and every console line then goes through
/// Do. Show prints what a player would see, read straight from the engine's live objects.
/// </summary>
public static class Host
{
    /// <summary>
    /// MoreGames in BuildMain passes this address to the more-games component's OpenUrl.
    /// </summary>
    public const string MoreGamesLink = "https://example.com/more-games";
    /// <summary>
    /// Every platform is put on this layer, and the player's ground mask is built from it as 1
    /// &lt;&lt; 8 = 256, so the two must stay in step.
    /// </summary>
    const int GroundLayer = 8;
    /// <summary>
    /// These are icon addresses from the command line. BuildMain makes one transparent Image per
    /// entry, so an empty array gives no icons.
    /// </summary>
    static string[] icons = new string[0];
    /// <summary>
    /// This holds the window objects of the current scene, in creation order, for show. Each
    /// builder clears it first because loading a scene kills every object of the previous one.
    /// </summary>
    static readonly List<GameObject> windows = new List<GameObject>();

    /// <summary>
    /// "--prefs PATH" picks the preferences file, and any other argument is an icon address kept in
    /// order. For example, "--prefs a.txt u1 u2" gives the prefs file a.txt and icons [u1, u2].
    /// </summary>
    public static void Main(string[] args)
    {
        string prefs = "game.prefs";
        var urls = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            // The ++i takes the next argument as the path and skips it, so the path is not also
            // read as an icon.
            if (args[i] == "--prefs") prefs = args[++i];
            else urls.Add(args[i]);
        }
        // The Main scene has to exist before the first command is read.
        Launch(prefs, urls.ToArray());
        // Commands are read until end of input. Each line, including every frame it runs, finishes
        // before the next line is read.
        string line;
        while ((line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>Registers the scene builders, loads "Main" and shows its first frame.</summary>
    public static void Launch(string prefsPath, string[] iconUrls)
    {
        // This is set before the first load, since the scene's scripts can touch preferences as
        // soon as they wake.
        PlayerPrefs.Path = prefsPath;
        // It must be set before Engine.Load, because BuildMain reads icons while it builds.
        icons = iconUrls;
        // Engine looks these up by name, both for this first load and whenever a script asks
        // SceneManager for a scene.
        Engine.Builders["Main"] = BuildMain;
        Engine.Builders["Game"] = BuildGame;
        // Load runs the builder and wakes the behaviours at once. The Frame after it then runs
        // Start and the first updates, so the first show sees an initialised scene.
        Engine.Load("Main");
        Engine.Frame();
    }

    public static void Do(string line)
    {
        // The split is only at the first space, so words[1] keeps the rest of the line: "tap
        // Character 2" gives the name "Character 2".
        string[] words = line.Trim().Split(' ', 2);
        switch (words[0])
        {
            case "wait":
                // Seconds are parsed with the invariant culture, so "0.5" reads the same under any
                // locale. Run steps whole 1/60 s frames, so "wait 0.5" runs 30 frames.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                Tap(words[1]);
                break;
            case "drag":
                Drag(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                // Enum.Parse turns the name, such as "D", into a KeyCode. The press counts only
                // during the next frame, so that frame is run right away.
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                break;
            case "show":
                Show();
                break;
            // A blank line trims to "" and does nothing.
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static void Tap(string name)
    {
        // Only an active object with a TapButton counts, so a button inside a closed window cannot
        // be pressed. Where two share a name, such as Restart in both the pause and game-over
        // windows, the first active one in scene order wins.
        GameObject button = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<TapButton>() != null);
        if (button == null) Console.WriteLine("no button " + name + " on screen");
        else button.GetComponent<TapButton>().onClick();
    }

    static void Drag(float dx)
    {
        // Only Main builds a character scroller, so drag belongs to that scene. The content is
        // moved by dx directly, as a finger would move it.
        Transform content = UnityEngine.Object.FindObjectOfType<ScrollerCharaters>().content;
        // The held flag makes Input.GetMouseButton true for exactly the frame in which the content
        // has moved, and false again from the next frame.
        Engine.MouseHeld = true;
        content.position = content.position + new Vector3(dx, 0, 0);
        Engine.Frame();
        Engine.MouseHeld = false;
    }

    static void Show()
    {
        Console.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Only windows that are currently open are listed, in the order the builder made them.
        Console.WriteLine("windows: " + string.Join(", ", windows.Where(w => w != null && w.activeInHierarchy).Select(w => w.name)));
        // Every active Text is printed with its object's name, e.g. "HealthTitle: ..." in a game.
        foreach (GameObject go in Engine.Objects)
            if (go.activeInHierarchy && go.GetComponent<Text>() != null) Console.WriteLine(go.name + ": " + go.GetComponent<Text>().text);
        // This lists only animators that have been told to play a state, with the name of that
        // state.
        Console.WriteLine("animations: " + string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Animator>()?.state != null)
            .Select(o => o.name + " " + o.GetComponent<Animator>().state)));
        // Play exists only in Main and Sound only in Game's pause window. Their state shows
        // through the current sprite's name, and the lookup ignores whether the object is active.
        foreach (string name in new[] { "Play", "Sound" })
        {
            GameObject button = Engine.Objects.FirstOrDefault(o => o.name == name);
            if (button != null) Console.WriteLine(name + " button: " + (button.GetComponent<Image>().sprite?.name ?? "none"));
        }
        // Main has no player, so show ends here outside a game.
        PlayerController player = UnityEngine.Object.FindObjectOfType<PlayerController>();
        if (player == null) return;
        // Each platform is printed as left..right at y, using the left-edge pivot and sprite
        // width. A 60-wide platform at x 100, y -4.5 prints "100.0..160.0 at -4.5".
        Console.WriteLine("platforms: " + string.Join(", ", Engine.Objects.Where(o => o.tag == "Ground").Select(o => FormattableString.Invariant(
            $"{o.transform.position.x:0.0}..{o.transform.position.x + o.GetComponent<SpriteRenderer>().sprite.bounds.size.x:0.0} at {o.transform.position.y:0.0}"))));
        // Engine.Prefab took the Bullet template out of the scene objects, so only bullets placed
        // in the scene are listed here.
        foreach (GameObject missile in Engine.Objects.Where(o => o.tag == "Bullet"))
            Console.WriteLine(FormattableString.Invariant($"missile: ({missile.transform.position.x:0.0}, {missile.transform.position.y:0.0})"));
        Vector2 at = player.transform.position, speed = player.GetComponent<Rigidbody2D>().velocity;
        Console.WriteLine(FormattableString.Invariant($"player: {player.HeadImage.sprite.name}, health {player.Health}, position ({at.x:0.0}, {at.y:0.0}), speed ({speed.x:0.0}, {speed.y:0.0})"));
    }

    static Sprite Blank(string name, float width, float height)
    {
        // The texture and rect are sized at 100 pixels per unit, so the sprite's bounds equal
        // width by height in units. Blank("x", 60, 1) gives a 6000 by 100 texture with bounds 60
        // by 1.
        Sprite sprite = Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100)), new Rect(0, 0, width * 100, height * 100), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition, so x and y are relative to the parent. This is
        // how spawn points end up placed relative to their platform.
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        // The frame loop neither wakes nor updates an inactive object until it becomes active in
        // the hierarchy.
        go.SetActive(active);
        return go;
    }

    static GameObject Window(string name, GameObject parent)
    {
        // Windows start closed. The Animator gives the scripts something to play open and close
        // states on, and show reports those states.
        GameObject window = Make(name, parent, active: false);
        window.AddComponent<Animator>();
        windows.Add(window);
        return window;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static GameObject Button(string name, GameObject parent, Action onClick)
    {
        GameObject button = Make(name, parent);
        // The action is bound at build time. A lambda such as () => ui.Buttons("Pause") hands the
        // manager the button's name as a string command.
        button.AddComponent<TapButton>().onClick = onClick;
        return button;
    }

    static T[] Many<T>(int count, Func<int, T> make)
    {
        // make is called with 0 to count-1 in order, and a count of 0 gives an empty array.
        return Enumerable.Range(0, count).Select(make).ToArray();
    }

    static Camera MakeCamera(float size)
    {
        GameObject cam = Make("Main Camera", null);
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.tag = "MainCamera";
        // Blur starts disabled, and the managers reach it through their blur field. The
        // AudioListener is handed over the same way as listner.
        cam.AddComponent<Blur>().enabled = false;
        cam.AddComponent<AudioListener>();
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographicSize = size;
        return camera;
    }

    static AudioSource[] Music()
    {
        // Both managers take their music as a one-element array.
        return new[] { Make("Music", null).AddComponent<AudioSource>() };
    }

    static Admob_Runner Ads()
    {
        Admob_Runner ads = Make("Ads", null).AddComponent<Admob_Runner>();
        // Each scene builds its own ads and analytics objects, because loading a scene destroys
        // every object of the scene before.
        ads._bannerId = "banner-unit";
        ads._interstitialId = "interstitial-unit";
        ads._videoId = "rewarded-unit";
        GameObject analytics = Make("Analytics", null);
        // The analytics component gets its screen-logging component through the Gav4 field, on the
        // same object.
        analytics.AddComponent<GoogleAnal>().Gav4 = analytics.AddComponent<GoogleAnalyticsV4>();
        return ads;
    }

    static void BuildMain()
    {
        // The old scene's windows are gone, so the list starts empty again.
        windows.Clear();
        Camera camera = MakeCamera(5);
        GameObject canvas = Make("Canvas", null);
        MainManager main = Make("MainManager", null).AddComponent<MainManager>();
        Admob_Runner ads = Ads();

        GameObject coinTitle = Make("CoinTitle", canvas);
        coinTitle.AddComponent<Animator>();
        Label("Coins", coinTitle);
        // Play calls BuyAndPlay. Its Image and two sprites are set below: index 0 is "Play" and
        // index 1 is "Buy".
        GameObject play = Button("Play", canvas, main.BuyAndPlay);
        // WatchVideo only reaches the main manager as a named command; ShowVideo inside the video
        // window calls the ads directly.
        GameObject openAds = Button("WatchVideo", canvas, () => main.OtherButtons("WatchVideo"));
        GameObject video = Window("VideoWindows", canvas);
        Button("ShowVideo", video, ads.ShowRewardedVideo);
        Button("CloseVideoWindows", video, () => main.OtherButtons("CloseVideoWindows"));
        GameObject loading = Window("LoadingWindows", canvas);
        Label("Loading", loading).text = "Loading...";

        main.PlayButtonImage = play.AddComponent<Image>();
        main.SpritePlayButton = new[] { Blank("Play", 1, 1), Blank("Buy", 1, 1) };
        main.BlackPanel = Make("BlackPanel", canvas).AddComponent<Animator>();
        main.CoinTitle = coinTitle;
        main.blur = camera.GetComponent<Blur>();
        main.VideoWindows = video;
        main.LoadingWindows = loading;
        main.ButtonOpenADS = openAds;
        main.listner = camera.GetComponent<AudioListener>();
        main.AllSound = Music();

        // Button i sits at x 10, 13, 17, 21 in the row, so content x -10, -13, -17, -21 brings it to 0.
        GameObject content = Make("Content", canvas, -10);
        // The row is a child of content, so moving content with drag moves every character button
        // along with it.
        GameObject row = Make("Row", content);
        float[] slots = { 10, 13, 17, 21 };
        // This makes four character buttons in slot order, each with a 100 by 100 RectTransform,
        // an Image, a Price child 60 high, and a Lock child.
        Make("Characters", null).AddComponent<ScrollerCharaters>().Players = Many(4, i =>
        {
            GameObject button = Make("Character " + i, row, slots[i]);
            button.AddComponent<RectTransform>().rect = new Rect(0, 0, 100, 100);
            button.AddComponent<Image>();
            Make("Price", button).AddComponent<RectTransform>().rect = new Rect(0, 0, 0, 60);
            Make("Lock", button);
            return button;
        });

        Make("Push", null).AddComponent<OneSignal_Runner>()._appId = "push-app-id";
        GameObject moreGames = Make("MoreGames", canvas);
        MyADS myAds = moreGames.AddComponent<MyADS>();
        // The button sits on the more-games object itself and sends the fixed address to OpenUrl.
        Button("MoreGames", moreGames, () => myAds.OpenUrl(MoreGamesLink));
        // wwwIcon and sprite line up by index: the address at i belongs to the Image for icon i.
        myAds.wwwIcon = icons;
        myAds.sprite = Many(icons.Length, i =>
        {
            GameObject icon = Make("Icon " + i, moreGames);
            icon.AddComponent<Animator>();
            Image image = icon.AddComponent<Image>();
            // Each icon Image starts fully transparent, with alpha 0.
            image.color = new Color(1, 1, 1, 0);
            return image;
        });
    }

    /// <summary>
    /// This gives a template a tag for telling hits apart and a trigger box, 0.6 by 0.6 unless
    /// sizes are given. Engine.Prefab then takes the object and its children out of the scene, so
    /// it is never updated itself.
    /// </summary>
    static GameObject Prefab(string name, string tag, float width = 0.6f, float height = 0.6f)
    {
        GameObject prefab = Make(name, null);
        prefab.tag = tag;
        BoxCollider2D box = prefab.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
        Engine.Prefab(prefab);
        return prefab;
    }

    // A platform's pivot is its left edge; its top is 0.5 above its position. Spawn points start
    // 3 above it and are dropped onto it by PlatformManager.
    static GameObject Platform(string name, float width, float x, float y, GameObject[] items, GameObject[] bonus)
    {
        GameObject platform = Make(name, null, x, y);
        platform.tag = "Ground";
        platform.layer = GroundLayer;
        platform.AddComponent<SpriteRenderer>().sprite = Blank(name, width, 1);
        BoxCollider2D box = platform.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, 1);
        // Offsetting by half the width makes the box span x to x+width from the pivot. With width
        // 60, it spans 0 to 60 in local x.
        box.offset = new Vector2(width / 2, 0);
        PlatformManager manager = platform.AddComponent<PlatformManager>();
        // This relies on the order of items in BuildGame: coin at 0, coin pack at 1, enemy at 2.
        manager.Coin = items[0];
        manager.CoinPack = items[1];
        manager.Enemy = items[2];
        manager.Bonus = bonus;
        GameObject points = Make("Points", platform);
        // A spawn point is placed every 4 units, strictly inside the width. Width 60 gives 14
        // points at 4, 8, ..., 56, and width 8 gives one point at 4.
        for (float at = 4; at < width; at += 4) Make("Point", points, at, 3);
        return platform;
    }

    static void BuildGame()
    {
        windows.Clear();
        Camera camera = MakeCamera(7);
        // Warning is a child of the camera, so it follows the view. It starts inactive and is
        // listed with the windows for show.
        GameObject warning = Make("Warning", camera.gameObject, active: false);
        windows.Add(warning);
        GameObject canvas = Make("Canvas", null);
        InterfaceManager ui = Make("InterfaceManager", null).AddComponent<InterfaceManager>();
        Admob_Runner ads = Ads();

        // This order is the one Platform reads by index.
        GameObject[] items = { Prefab("Coin", "Coin"), Prefab("CoinPack", "CoinPack"), Prefab("Enemy", "Enemy", 0.8f, 0.8f) };
        // These bonus tags contain a space, for example "Bonus speed".
        GameObject[] bonus = { Prefab("BonusSpeed", "Bonus speed"), Prefab("BonusShield", "Bonus shield") };
        GameObject[] effects = { Prefab("CoinEffect", "Untagged"), Prefab("EnemyEffect", "Untagged") };
        foreach (GameObject effect in effects) effect.AddComponent<Animator>();

        GameManager game = Make("GameManager", null).AddComponent<GameManager>();
        // There are five ground platforms, 60 wide, at x 0, 100, ..., 400 and y -4.5. Their tops
        // are at -4.0 with 40-unit gaps between them. Four 8-wide upper platforms sit at y 20.
        game.Platforms = Many(5, i => Platform("Platform " + i, 60, i * 100, -4.5f, items, bonus)).ToList();
        game.UpperPlatforms = Many(4, i => Platform("Upper " + i, 8, i * 100, 20, items, bonus)).ToList();
        game.fpsText = Label("FpsText", canvas);
        game.AllSound = Music();
        game.listner = camera.GetComponent<AudioListener>();
        game.Warning = warning;
        game.Bullet = Prefab("Bullet", "Bullet", 1, 0.5f);

        // The player starts at (1, -3), one unit above the first platform's top at -4.0.
        GameObject player = Make("Player", null, 1, -3);
        game.Player = player;
        player.AddComponent<Rigidbody2D>().mass = 0.4f;
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.SpeedMove = 12;
        // The ground mask holds only the platforms' layer bit, 1 << 8 = 256.
        controller.WatsIsGround = 1 << GroundLayer;
        controller.BgAnim = Many(2, i => Make("Background " + i, null).AddComponent<Animator>());
        controller.mainCameraTransform = camera.transform;
        controller.CoinEffect = effects[0];
        controller.EnemyEffect = effects[1];
        controller.damage = Make("Damage", canvas).AddComponent<Animator>();
        controller.speedEffect = Make("SpeedEffect", player, active: false);
        controller.shieldEffect = Make("ShieldEffect", player, active: false);
        controller.shieldEffect.AddComponent<Animator>();
        controller.HeadImage = Make("Head", player).AddComponent<SpriteRenderer>();
        // The four head sprites are named "Head 0" to "Head 3", and show prints whichever one
        // HeadImage holds.
        controller.HeadSprite = Many(4, i => Blank("Head " + i, 1, 1));
        // Coin and explosion sounds are separate sources on the player, so each can be played on
        // its own.
        controller.coinSound = player.AddComponent<AudioSource>();
        controller.explosionSound = player.AddComponent<AudioSource>();

        ui.CoinTitle = Label("CoinTitle", canvas);
        ui.HealthTitle = Label("HealthTitle", canvas);
        ui.DistanceTitle = Label("DistanceTitle", canvas);
        ui.BestDistanceTitle = Label("BestDistanceTitle", canvas);
        // Jump calls the controller directly rather than going through the interface manager.
        Button("Jump", canvas, controller.PlayerJump);
        Button("Pause", canvas, () => ui.Buttons("Pause"));

        GameObject pause = Window("PauseWindow", canvas);
        Button("ClosePause", pause, () => ui.Buttons("ClosePause"));
        Button("Restart", pause, () => ui.Buttons("Restart"));
        Button("MainMenu", pause, () => ui.Buttons("MainMenu"));
        // The Sound button's Image is what the manager switches. _sSprite[0] is "Sound on" and
        // _sSprite[1] is "Sound off", and the button starts on index 0.
        ui.SoundImage = Button("Sound", pause, () => ui.Buttons("Sound")).AddComponent<Image>();
        ui._sSprite = new[] { Blank("Sound on", 1, 1), Blank("Sound off", 1, 1) };
        ui.SoundImage.sprite = ui._sSprite[0];

        GameObject results = Window("GameOverWindow", canvas);
        ui.RoundCoinGameOver = Label("RoundCoin", results);
        ui.DistanceGameOver = Label("Distance", results);
        ui.BestDistanceGameOver = Label("BestDistance", results);
        // The game-over window has its own Restart and MainMenu. Tap uses whichever active one it
        // finds first.
        Button("Restart", results, () => ui.Buttons("Restart"));
        Button("MainMenu", results, () => ui.Buttons("MainMenu"));

        GameObject watch = Window("WatchVideoWindow", canvas);
        // The video-ads manager lives on the watch window and reports to the interface manager
        // through _intrManager.
        VideoAdsManager videoAds = watch.AddComponent<VideoAdsManager>();
        videoAds.TimerTitle = Make("Timer", watch).AddComponent<Slider>();
        videoAds._intrManager = ui;
        Button("ShowVideo", watch, ads.ShowRewardedVideo);
        // Declining the video opens the game-over window through the interface manager.
        Button("NoThanks", watch, ui.OpenGameOver);

        // The manager indexes its windows in this order: pause, game over, watch video.
        ui.Windows = new[] { pause, results, watch };
        ui.blur = camera.GetComponent<Blur>();
        ui.BlackPanel = Make("BlackPanel", canvas).AddComponent<Animator>();
    }
}
