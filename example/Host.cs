/*
 * Runs the game without the engine's editor or player. Start resets the Engine, registers prefabs
 * that carry only a sprite, registers a builder delegate for each scene and loads 0Start. Run then
 * reads one command per line and hands it to Do. Do injects a mouse click, an escape press or a
 * GUI click, or resizes the screen, then steps Engine.Frame until 0.6 s of game time have passed
 * and returns Screen. Screen prints the level name, the board as characters when a ViewGame object
 * exists, every TextMesh and the lines OnGUI drew in the last frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the host's part that the engine's editor and player would: builds the scenes and prefabs, runs
/// the frames, feeds typed commands in as input and prints the screen as text.
/// </summary>
public static class Host
{
    /// <summary>
    /// Every command is followed by at least this much game time, which at Engine.FrameStep of 0.02
    /// is about 30 frames.
    /// </summary>
    const float CommandTime = 0.6f;

    public static void Run(TextReader input, string prefsFile)
    {
        Start(prefsFile);
        Console.WriteLine(Screen());
        string line;
        // The loop ends at the end of input, or as soon as Application.Quit has set Engine.quit,
        // even if lines remain unread.
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.WriteLine(Do(line));
        }
        if (Engine.quit)
            Console.WriteLine("quit");
    }

    /// <summary>Sets the engine up afresh and opens the first scene.</summary>
    public static void Start(string prefsFile)
    {
        // Reset clears prefabs and scenes, so everything below must be registered after it;
        // resources are looked up next to the executable.
        Engine.Reset(prefsFile, Path.Combine(AppContext.BaseDirectory, "Resources"));
        // MakeCamera and every WorldToScreenPoint read this size, so it is set before any scene is
        // built.
        UnityEngine.Screen.width = 800;
        UnityEngine.Screen.height = 480;
        Engine.DeclareLayer("Game", 8);
        Engine.DeclareLayer("GameMenu", 9);
        // Board prints the first character of each sprite's name, so these one-character names are
        // what each tile type looks like on screen.
        Prefab("Ground", "_");
        Prefab("Wall", "#");
        Prefab("Ground_Goal", ".");
        Prefab("Brick_On", "*");
        Prefab("Brick_Off", "$");
        // Screen reads IsSnoring from the Animator of the object named Player, so the character
        // prefab carries one.
        Prefab("Character", "@").AddComponent<Animator>();
        // ViewPause has no sprite, so Board never draws it; Screen reports the pause view as up
        // while any live object has the Popup tag.
        Prefab("ViewPause", null).tag = "Popup";
        Engine.RegisterScene("0Start", BuildStart);
        Engine.RegisterScene("1Game", BuildGame);
        Engine.RegisterScene("3Setting", BuildSetting);
        Engine.RegisterScene("4About", BuildAbout);
        // LoadLevel only records the level; the scene is built at the end of the first frame that
        // the "wait 0" below runs.
        Application.LoadLevel("0Start");
        // "wait 0" still runs 0.6 s of frames, so the first scene is built and its Start methods
        // have run before the first screen is printed.
        Do("wait 0");
    }

    /// <summary>Carries out one command, runs frames until 0.6 s have passed and returns the screen.</summary>
    public static string Do(string command)
    {
        // The split is at the first space only, so "gui Main Menu" keeps the spaces in the
        // caption; an empty line falls through to the help text.
        string[] words = command.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        // The deadline is fixed before the command runs, so the two frames of a click count
        // towards the 0.6 s.
        double end = Engine.time + CommandTime;
        switch (words[0])
        {
            case "click":
                GameObject target = GameObject.Find(arg);
                if (target == null)
                    return "no object " + arg;
                // The press is placed at the button's centre, in pixels of the camera that button
                // uses. Press and release fall in separate frames because input flags are cleared
                // at the end of every frame.
                Engine.MouseDown(CameraOf(target).WorldToScreenPoint(target.transform.position));
                Engine.Frame();
                Engine.MouseUp();
                Engine.Frame();
                break;
            case "esc":
                Engine.Escape();
                break;
            case "gui":
                // The caption must be drawn by a GUILayout.Button in the next frame, or the click
                // is cleared unused at that frame's end.
                Engine.ClickGui(arg);
                break;
            case "wait":
                // The seconds are added to the 0.6 s, so "wait 1.5" runs until 2.1 s after the
                // start (about 105 frames); a missing or non-numeric argument makes double.Parse
                // throw FormatException.
                end += double.Parse(arg, CultureInfo.InvariantCulture);
                break;
            case "screen":
                // Cameras already built keep the orthographicSize worked out from the old height;
                // only later screen-point conversions see the new size.
                string[] size = arg.Split(' ');
                UnityEngine.Screen.width = int.Parse(size[0]);
                UnityEngine.Screen.height = int.Parse(size[1]);
                break;
            default:
                return "commands: click NAME, esc, gui CAPTION, wait SECONDS, screen WIDTH HEIGHT";
        }
        while (Engine.time < end && !Engine.quit)
            Engine.Frame();
        return Screen();
    }

    /// <summary>
    /// Takes the baseCamera of the first button component found, in the order ButtonSprite,
    /// ButtonText, ButtonKeypad. If none is found, or its camera is null, it falls back to
    /// Camera.main.
    /// </summary>
    static Camera CameraOf(GameObject button)
    {
        return button.GetComponent<ButtonSprite>()?.baseCamera ?? button.GetComponent<ButtonText>()?.baseCamera
            ?? button.GetComponent<ButtonKeypad>()?.baseCamera ?? Camera.main;
    }

    /// <summary>The scene's name, the board, every text and every GUI window drawn.</summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder("== " + Application.loadedLevelName + " ==\n");
        GameObject board = GameObject.Find("ViewGame");
        if (board != null)
        {
            text.Append(Board(board));
            // Only a viewport x of exactly 0 counts as left; any other value is reported as right.
            bool left = GameObject.FindGameObjectWithTag("CameraGame").GetComponent<Camera>().rect.x == 0;
            text.Append("game view: " + (left ? "left" : "right") + "\n");
            text.Append("pause view: " + (GameObject.FindGameObjectWithTag("Popup") ? "up" : "none") + "\n");
            // This line expects a Player object whenever ViewGame exists; without one it throws
            // NullReferenceException.
            text.Append("snoring: " + (GameObject.Find("Player").GetComponent<Animator>().GetBool("IsSnoring") ? "yes" : "no") + "\n");
        }
        foreach (GameObject o in Engine.Objects.Where(o => o.GetComponent<TextMesh>() != null))
            text.Append(o.name + ": " + o.GetComponent<TextMesh>().text + "\n");
        foreach (string line in Engine.Drawn)
            text.Append(line + "\n");
        return text.ToString();
    }

    /// <summary>Each sprite under the game view at its cell, the nearer one (lower z) on top.</summary>
    static string Board(GameObject board)
    {
        Vector3 origin = board.transform.position;
        var cells = new List<(int x, int y, float z, string art)>();
        foreach (GameObject o in Engine.Objects.Where(o => o != board))
        {
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            Transform t = o.transform;
            // Walks up the parents: t ends at board for objects under the game view, and at null
            // for all others.
            while (t != null && t != board.transform)
                t = t.parent;
            if (sprite == null || t == null)
                continue;
            Vector3 p = o.transform.position - origin;
            // Cells are 0.24 units, with tile centres half a cell in, and rows grow downward. For
            // example, a sprite at offset (0.6, -0.36) gives column (0.6-0.12)/0.24 = 2 and row
            // (0.36-0.12)/0.24 = 1.
            cells.Add(((int)Math.Round((p.x - 0.12f) / 0.24f), (int)Math.Round((-p.y - 0.12f) / 0.24f), p.z, sprite.sprite.name));
        }
        // The grid is sized by the largest row and column found; with no sprite under the board,
        // Max throws InvalidOperationException.
        char[,] grid = new char[cells.Max(c => c.y) + 1, cells.Max(c => c.x) + 1];
        // Cells are written from the highest z to the lowest, so the nearest sprite is written
        // last and shows.
        foreach (var c in cells.OrderByDescending(c => c.z))
            grid[c.y, c.x] = c.art[0];
        StringBuilder text = new StringBuilder();
        for (int y = 0; y < grid.GetLength(0); y++)
        {
            for (int x = 0; x < grid.GetLength(1); x++)
                text.Append(grid[y, x] == '\0' ? ' ' : grid[y, x]);
            text.Append('\n');
        }
        return text.ToString();
    }

    /// <summary>
    /// Registered as "Prefabs/NAME", so Resources.Load finds it there; with art null it gets no
    /// SpriteRenderer and Board skips its copies.
    /// </summary>
    static GameObject Prefab(string name, string art)
    {
        GameObject go = new GameObject(name);
        if (art != null)
            go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = art };
        Engine.RegisterPrefab("Prefabs/" + name, go);
        return go;
    }

    /// <summary>
    /// The position is set after the parent, so x and y are relative to the parent, or world
    /// coordinates when the parent is null.
    /// </summary>
    static GameObject Node(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Camera MakeCamera(string tag)
    {
        GameObject go = Node(tag, 0, 0);
        go.tag = tag;
        go.transform.position = new Vector3(0, 0, ZPosition.Camera);
        Camera camera = go.AddComponent<Camera>();
        // One pixel is 0.01 unit, as the game's layout assumes.
        camera.orthographicSize = UnityEngine.Screen.height * 0.01f / 2;
        return camera;
    }

    static T Button<T>(string name, float x, float y, Transform parent = null, Camera camera = null) where T : ButtonSprite
    {
        GameObject go = Node(name, x, y, parent);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.4f);
        T button = go.AddComponent<T>();
        // With no camera given, the button keeps whatever baseCamera it already has after
        // AddComponent, which has already run its Awake.
        button.baseCamera = camera ?? button.baseCamera;
        return button;
    }

    /// <summary>
    /// Text buttons get a collider 2 units wide and no sprite, and their caption lives in the
    /// TextMesh.
    /// </summary>
    static void TextButton<T>(string name, float y) where T : ButtonText
    {
        GameObject go = Node(name, 0, y);
        go.AddComponent<TextMesh>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(2, 0.4f);
        go.AddComponent<T>();
    }

    static GameObject Text(string name, float x, float y, Transform parent = null)
    {
        GameObject go = Node(name, x, y, parent);
        go.AddComponent<TextMesh>();
        return go;
    }

    /// <summary>
    /// The camera is tagged MainCamera, so Camera.main, and through it CameraOf, finds it in this
    /// scene.
    /// </summary>
    static void BuildStart()
    {
        MakeCamera("MainCamera");
        Button<ButtonContinue>("ButtonContinue", 0, 1.2f);
        Button<ButtonLevelJump>("ButtonLevelJump", 0, 0.6f);
        Button<ButtonRecord>("ButtonRecord", 0, 0);
        Button<ButtonSetting>("ButtonSetting", 0, -0.6f);
        Button<ButtonAbout>("ButtonAbout", 0, -1.2f);
        Text("TextCurrentLevel", 0, 2.1f).AddComponent<TextCurrentLevel>();
        Text("TextTopNotchLevel", 0, 1.8f).AddComponent<TextTopNotchLevel>();
        Node("InitSound", 0, 0).AddComponent<InitSound>();
        Node("ManagerQuit", 0, 0).AddComponent<ManagerQuit>();
    }

    /// <summary>
    /// No board objects are made here; Screen shows the board only once an object named ViewGame
    /// exists.
    /// </summary>
    static void BuildGame()
    {
        MakeCamera("CameraGame");
        Camera menuCamera = MakeCamera("CameraMenu");
        Transform menu = Node("ViewMenu", 0, 0).transform;
        Button<ButtonUndo>("ButtonUndo", -0.6f, 2, menu, menuCamera);
        Button<ButtonReset>("ButtonReset", 0, 2, menu, menuCamera);
        Button<ButtonPause>("ButtonPause", 0.6f, 2, menu, menuCamera);
        // Prev and Next share one component type and are told apart only by buttonType.
        Button<ButtonChangeLevel>("ButtonPrev", -0.6f, 1.4f, menu, menuCamera).buttonType = ButtonType.Prev;
        Button<ButtonChangeLevel>("ButtonNext", 0.6f, 1.4f, menu, menuCamera).buttonType = ButtonType.Next;
        Text("SetTextStep", 0, 0.9f, menu).AddComponent<SetTextStep>();
        Text("SetTextPlayTime", 0, 0.6f, menu).AddComponent<SetTextPlayTime>();
        Keypad(Direction.Up, 0, -0.5f, menu, menuCamera);
        Keypad(Direction.Left, -0.6f, -1.1f, menu, menuCamera);
        Keypad(Direction.Right, 0.6f, -1.1f, menu, menuCamera);
        Keypad(Direction.Down, 0, -1.7f, menu, menuCamera);
        Node("_ManagerGame", 0, 0).AddComponent<ManagerGame>();
        Node("ManagerQuit", 0, 0).AddComponent<ManagerQuit>();
    }

    /// <summary>
    /// Named "Button" plus the direction, for example ButtonUp, which is the name the click command
    /// takes. The square polygon is 0.5 units wide.
    /// </summary>
    static void Keypad(Direction direction, float x, float y, Transform menu, Camera camera)
    {
        GameObject go = Node("Button" + direction, x, y, menu);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = direction.ToString() };
        go.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.25f, -0.25f), new Vector2(0.25f, -0.25f), new Vector2(0.25f, 0.25f), new Vector2(-0.25f, 0.25f) };
        ButtonKeypad keypad = go.AddComponent<ButtonKeypad>();
        keypad.direction = direction;
        keypad.baseCamera = camera;
    }

    static void BuildSetting()
    {
        MakeCamera("MainCamera");
        TextButton<ButtonBGSound>("ButtonBGSound", 1);
        TextButton<ButtonEffectSound>("ButtonEffectSound", 0.4f);
        TextButton<ButtonKeypadPosition>("ButtonKeypadPosition", -0.2f);
        Button<ButtonGotoMain>("ButtonGotoMain", 0, -1.2f);
        Node("ManagerQuit", 0, 0).AddComponent<ManagerQuit>();
    }

    static void BuildAbout()
    {
        MakeCamera("MainCamera");
        GameObject credits = Node("AnimateTextContainer", 0, 0);
        credits.AddComponent<AnimateTextContainer>().velocity = 1;
        Text("Credits", 0, -2.4f, credits.transform).GetComponent<TextMesh>().text = "Box-pushing puzzle\nThanks for playing";
        // Both nulls equal the defaults, so this button keeps the camera it has after
        // AddComponent.
        Button<ButtonGotoMain>("ButtonGotoMain", 0, -2, null, null);
        Node("ManagerQuit", 0, 0).AddComponent<ManagerQuit>();
    }
}
