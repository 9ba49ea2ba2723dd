// The start: does Unity's part for the game's scripts. It builds the scene in code, wires it as the
// editor would, runs frames and turns each typed line into a key press, a mouse move or a click.
using System;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

// Reads typed lines until input ends or Quit clears running, and prints each line's result, which
// is empty except for show.
var scene = new Scene();
string line;
while (scene.running && (line = Console.ReadLine()) != null)
    Console.Write(scene.Run(line));

/// <summary>
/// One scene, its screens side by side and only the shown one active; the camera is teleported onto it.
/// </summary>
public class Scene
{
    /// <summary>
    /// One frame is 1/64 s, which a float holds exactly, so wait 1 runs exactly 64 frames and wait
    /// 0.5 runs 32.
    /// </summary>
    public const float FrameLength = 1 / 64f;
    public bool running = true;
    public GameObject mainMenu, songMenu, level, results, shown;
    public Teleport camera;
    Results resultsScreen;
    Transform notes;
    int noteCount;

    /// <summary>
    /// Builds the menus and the results once, while Play builds a new level on each song choice.
    /// The screens sit at x 0 (main), 20 (songs), 40 (level) and 60 (results), so the camera's x
    /// tells which one is shown.
    /// </summary>
    public Scene()
    {
        camera = new GameObject("Main Camera").AddComponent<Teleport>();
        camera.gameObject.AddComponent<Camera>();

        mainMenu = Screen("Main menu", 0);
        mainMenu.AddComponent<MenuNavigator>().menuItems = new[]
        {
            Item<MenuItem, SpriteRenderer>("Play", mainMenu, 1, () => Show(songMenu)),
            Item<MenuItem, SpriteRenderer>("Quit", mainMenu, -1, () => running = false),
        };

        songMenu = Screen("Song menu", 20);
        var songs = songMenu.AddComponent<SongMenuNavigator>();
        songs.songItems = new[]
        {
            Item<SongItem, TextMeshPro>("Short song", songMenu, 1, () => Play(4)),
            Item<SongItem, TextMeshPro>("Long song", songMenu, -1, () => Play(10)),
        };
        songs.ExitSong.AddListener(() => Show(mainMenu));

        results = Screen("Results", 60);
        resultsScreen = Texts(results.AddComponent<Results>(), results);
        results.AddComponent<ResultsMenuNavigator>().resultsItems = new[]
        {
            Item<ResultsItem, TextMeshPro>("Retry", results, -3, () => Play(noteCount)),
            Item<ResultsItem, TextMeshPro>("Menu", results, -4, () => Show(mainMenu)),
        };

        // This comes last because the screens were created inactive. The main menu's components
        // get Awake and OnEnable only now, after their item arrays and events are set.
        Show(mainMenu);
    }

    /// <summary>Runs a typed line and at least one frame; returns what `show` prints.</summary>
    public string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var command = words.Length == 0 ? "" : words[0];
        int frames = 1;
        switch (command)
        {
            case "mouse":
                Mouse.current.position.value = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "click":
                Mouse.current.leftButton.wasPressedThisFrame = true;
                break;
            case "wait":
                // Converts seconds to whole frames, rounded up and at least one: wait 0.1 gives
                // 6.4, so 7 frames, and wait 0 gives 1.
                frames = Math.Max(1, (int)Math.Ceiling(float.Parse(words[1]) / FrameLength));
                break;
            case "show":
            case "":
                break;
            default:
                // Any other word names a control, such as space or dpad/down, and reaches the
                // actions bound to it before the frame runs. A name bound to nothing does nothing.
                InputSystem.Press(command);
                break;
        }
        for (int i = 0; i < frames && running; i++)
        {
            Engine.Frame(FrameLength);
            // Checked after each frame, because destroyed notes leave Notes at a frame's end; the
            // shown check stops it once the level is left.
            if (shown == level && notes.childCount == 0) Show(results);
        }
        return command == "show" ? Describe() : "";
    }

    /// <summary>What the screen shows: camera, texts, colours, health, music and background.</summary>
    public string Describe()
    {
        var text = new StringBuilder($"{shown.name}, camera at {camera.transform.position}\n");
        Describe(shown.transform, text);
        return text.ToString();
    }

    void Describe(Transform t, StringBuilder text)
    {
        var g = t.gameObject;
        if (!g.activeSelf) return;
        if (g.GetComponent<TMP_Text>() is TMP_Text tmp) text.AppendLine($"  {g.name}: {tmp.text} {tmp.color}");
        if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) text.AppendLine($"  {g.name}: {sprite.color}");
        if (g.GetComponent<Animator>() is Animator health) text.AppendLine($"  HealthIndex: {health.GetInteger("HealthIndex")}");
        if (g.GetComponent<AudioSource>() is AudioSource music)
            text.AppendLine($"  music: {(music.isPlaying && !AudioListener.pause ? "playing" : "silent")}");
        if (g.GetComponent<ScrollingBackground>() != null)
            text.AppendLine($"  background offset: {g.GetComponent<Renderer>().material.mainTextureOffset}");
        for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i), text);
    }

    /// <summary>Builds the chosen song's level afresh, as loading its scene does.</summary>
    void Play(int count)
    {
        // Qualified because System and UnityEngine both define Object. The destroy waits for a
        // frame's end, so the old level outlives this call.
        if (level != null) UnityEngine.Object.Destroy(level);
        noteCount = count;
        level = Screen("Level", 40);

        // The hit line at x 36 is 8 units left of the first note at 44. At speed 4, note i (from
        // 0) reaches it about 2 + 0.5i s in, since notes are 2 apart. Its 2-wide box meets a
        // 0.5-wide note once the note's x is under 37.25.
        var hitBox = Trigger(Make("HitLine", level, 36, 0).AddComponent<HitBox>(), 2, 1);
        // Within 0.25 units of the line counts as perfect; at speed 4 that is 1/16 s, four frames,
        // on either side.
        hitBox.perfectRange = 0.25f;
        // The penalty area lies left of the line at x 33, so a note enters this 2 x 2 box only
        // once its x drops under 34.25, after passing the line.
        var penaltyArea = Trigger(Make("PenaltyArea", level, 33, 0).AddComponent<PenaltyArea>(), 2, 2);
        penaltyArea.hitBox = hitBox;
        penaltyArea.anim = Make("Health", level, 33, 3).AddComponent<Animator>();
        penaltyArea.Failed.AddListener(() => Show(results));
        resultsScreen.hitBox = hitBox;
        resultsScreen.penaltyArea = penaltyArea;

        var adjuster = Make("Notes", level, 44, 0).AddComponent<SpeedAdjuster>();
        adjuster.audioSource = adjuster.gameObject.AddComponent<AudioSource>();
        adjuster.hitLine = hitBox.transform;
        adjuster.additionalDelay = 0.5f;
        notes = adjuster.transform;
        // Each note needs a Rigidbody2D, because overlaps count only with one present and HitBox
        // takes the note from the collider's attachedRigidbody.
        for (int i = 0; i < count; i++)
        {
            var note = Make($"Note {i + 1}", adjuster.gameObject, 44 + 2 * i, 0);
            note.AddComponent<EnemyMove>().speed = 4;
            note.AddComponent<Rigidbody2D>();
            note.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        }

        Texts(level.AddComponent<ScoreDisplay>(), level).hitBox = hitBox;
        var background = Make("Background", level, 40, 0).AddComponent<ScrollingBackground>();
        background.speed = 0.1f;
        // bgRenderer is private, so reflection sets it; if the field were renamed, GetField would
        // return null and this line would throw.
        typeof(ScrollingBackground).GetField("bgRenderer", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(background, background.gameObject.AddComponent<Renderer>());

        var pauseMenu = level.AddComponent<PauseMenu>();
        pauseMenu.pauseMenuUI = Make("Pause menu", level, 40, 0);
        // Made inactive before its navigator is added, so the navigator wakes only when the pause
        // menu is shown and stays hidden when Show activates the level.
        pauseMenu.pauseMenuUI.SetActive(false);
        pauseMenu.pauseMenuUI.AddComponent<PauseMenuNavigator>().pauseItems = new[]
        {
            Item<PauseItem, SpriteRenderer>("Resume", pauseMenu.pauseMenuUI, 1, pauseMenu.DeactivateMenu),
            Item<PauseItem, SpriteRenderer>("Quit", pauseMenu.pauseMenuUI, -1, () =>
            {
                // The pause is undone before the level is left; the tests expect Time.timeScale
                // back at 1 after Quit.
                pauseMenu.DeactivateMenu();
                Show(mainMenu);
            }),
        };

        Show(level);
        // The editor draws the gizmos once before play, which sets the predelay.
        adjuster.gameObject.SendMessage("OnDrawGizmos");
    }

    void Show(GameObject screen)
    {
        shown?.SetActive(false);
        shown = screen;
        screen.SetActive(true);
        camera.TeleportToObj(screen.transform);
    }

    static GameObject Screen(string name, float x)
    {
        var screen = new GameObject(name);
        screen.SetActive(false);
        screen.transform.position = new Vector3(x, 0);
        return screen;
    }

    static GameObject Make(string name, GameObject parent, float x, float y)
    {
        var g = new GameObject(name);
        g.transform.parent = parent.transform;
        g.transform.position = new Vector3(x, y);
        return g;
    }

    static T Trigger<T>(T component, float width, float height) where T : Component
    {
        var box = component.gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
        return component;
    }

    /// <summary>A menu item: its look, a collider for the mouse, the hover colour and its submit.</summary>
    static TItem Item<TItem, TLook>(string name, GameObject screen, float y, UnityAction submit)
        where TItem : Component, new() where TLook : Component, new()
    {
        var g = Make(name, screen, screen.transform.position.x, y);
        if (g.AddComponent<TLook>() is TMP_Text label) label.text = name;
        // Mouse hovering uses this 4 x 1 box: screen (800, 400) maps to 1 unit below the camera,
        // inside the main menu's Quit box at y -1.
        g.AddComponent<BoxCollider2D>().size = new Vector2(4, 1);
        // Declared dynamic because the item types share hoverColor and SubmitEvent by name only; a
        // type lacking either throws at run time.
        dynamic item = g.AddComponent<TItem>();
        item.hoverColor = Color.yellow;
        item.SubmitEvent.AddListener(submit);
        return item;
    }

    /// <summary>Gives each TMP_Text field of the component a text of its own on the screen.</summary>
    static T Texts<T>(T component, GameObject screen) where T : Component
    {
        // Texts stack downward from y 4, one unit apart and 6 units left of the screen. Only
        // fields declared exactly as TMP_Text are filled.
        float y = 4;
        foreach (var field in typeof(T).GetFields())
            if (field.FieldType == typeof(TMP_Text))
                field.SetValue(component, Make(field.Name, screen, screen.transform.position.x - 6, y--).AddComponent<TextMeshPro>());
        return component;
    }
}
