/*
 * Plays the game through Scene.Run with typed lines and checks screens, colours, scores and
 * timing. xUnit builds a new instance, and so a new Scene, for each test. The engine, the enabled
 * actions, Time, PlayerPrefs and the mouse are static and shared, though, so tests run one at a
 * time and Dispose clears up after each.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, played through the example's scene with typed lines, and the rules they rest on.
/// </summary>
public class GameTests : System.IDisposable
{
    readonly Scene scene = new Scene();

    /// <summary>
    /// HighScore lives in the static PlayerPrefs, so each test starts it from 0.
    /// </summary>
    public GameTests() => PlayerPrefs.SetFloat("HighScore", 0);

    public void Dispose()
    {
        // Destroy only queues. The zero-length frame runs the queue, deactivating the screens and
        // removing them from GameObject.all, so later tests find only their own objects.
        foreach (var screen in new[] { scene.mainMenu, scene.songMenu, scene.level, scene.results, scene.camera.gameObject })
            if (screen != null) UnityEngine.Object.Destroy(screen);
        Engine.Frame(0);
        Mouse.current.position.value = Vector2.zero;
    }

    void Run(params string[] lines)
    {
        foreach (var line in lines) scene.Run(line);
    }

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    static Color ColorOf(Component item) => item.GetComponent<SpriteRenderer>()?.color ?? item.GetComponent<TMP_Text>().color;

    [Fact]
    public void MainMenuMovesByKeysClampedAfterACooldownAndSubmits()
    {
        var items = scene.mainMenu.GetComponent<MenuNavigator>().menuItems;
        int selected = 0;
        items[1].SelectEvent.AddListener(() => selected++);
        // Down then up on successive frames: the assertions require the up press to be ignored
        // within the cooldown, so Quit stays highlighted. After 0.1 s, d-pad down is clamped at
        // Quit yet selects it a second time.
        Run("downArrow", "upArrow");
        Assert.Equal((Color.white, Color.yellow), (ColorOf(items[0]), ColorOf(items[1])));
        Run("wait 0.1", "dpad/down");
        Assert.Equal((Color.white, Color.yellow, 2), (ColorOf(items[0]), ColorOf(items[1]), selected));
        Run("enter");
        Assert.False(scene.running);
    }

    [Fact]
    public void MouseHoverHighlightsAndAClickOpensTheSongMenu()
    {
        var items = scene.mainMenu.GetComponent<MenuNavigator>().menuItems;
        // Screen (800, 400) lies 1 unit below the camera, on Quit at y -1; (800, 600) lies 1 unit
        // above, on Play.
        Run("mouse 800 400");
        Assert.Equal((Color.white, Color.yellow), (ColorOf(items[0]), ColorOf(items[1])));
        Run("mouse 800 600", "click");
        Assert.Same(scene.songMenu, scene.shown);
        Assert.Equal(20, scene.camera.transform.position.x);
    }

    [Fact]
    public void SongMenuGoesBackAndStartsTheChosenSong()
    {
        Run("enter", "escape");
        Assert.Same(scene.mainMenu, scene.shown);
        // buttonSouth is bound to Submit too, so this starts the long song of 10 notes on the
        // level at x 40.
        Run("enter", "downArrow", "buttonSouth");
        Assert.Same(scene.level, scene.shown);
        Assert.Equal(10, Find<SpeedAdjuster>().transform.childCount);
        Assert.Equal(40, scene.camera.transform.position.x);
    }

    [Fact]
    public void NotesAreJudgedScoredMissedAndSummedUpInTheResults()
    {
        Run("enter", "enter", "space");
        var hitBox = Find<HitBox>();
        var display = Find<ScoreDisplay>();
        var penaltyArea = Find<PenaltyArea>();
        Assert.Equal(0, hitBox.currentScore);

        // After about 2 s, note 1 sits at the line within perfectRange. About 0.2 s later, note 2
        // is roughly 1.2 units short of the line: inside the trigger but outside perfectRange, so
        // it is a great. That makes 100 + 50 = 150 and a streak of 2.
        Run("wait 2", "space");
        Assert.Equal((1f, 0f), (hitBox.perfectNote, hitBox.greatNote));
        Run("wait 0.2", "space");
        Assert.Equal((1f, 1f, 150f, 2f), (hitBox.perfectNote, hitBox.greatNote, hitBox.currentScore, hitBox.streak));
        Assert.Equal(("150", "2"), (display.scoreText.text, display.comboText.text));

        // Note 3 passes the line unhit and reaches the penalty area; the assertions expect a miss,
        // a streak of 0 and a health index of -1.
        Run("wait 1.3");
        Assert.Equal((1f, 0f, -1), (penaltyArea.missedNote, hitBox.streak, penaltyArea.anim.GetInteger("HealthIndex")));
        Assert.Equal(("0", 2f), (display.comboText.text, PlayerPrefs.GetFloat("HighScore")));

        // Note 4 is missed too, Notes empties and the results show. Accuracy is (1 + 1 / 2) / 4
        // notes = 37.5, printed as 37%.
        Run("wait 1");
        var results = Find<Results>();
        Assert.Same(scene.results, scene.shown);
        Assert.Equal(new[] { "1", "1", "2", "37%", "150", "2", "D" }, new[] { results.perfectText.text,
            results.greatText.text, results.missText.text, results.accuracyText.text, results.scoreText.text,
            results.comboText.text, results.rankText.text });
    }

    [Fact]
    public void EightMissesFailTheSongAndTheResultsRetryOrGoToTheMenu()
    {
        Run("enter", "downArrow", "enter", "wait 2", "space");
        Assert.Equal(1, PlayerPrefs.GetFloat("HighScore"));
        var failed = scene.level;
        var penaltyArea = Find<PenaltyArea>();
        // With no more hits, the eighth miss fails the song, which shows the results at x 60
        // before the notes run out.
        Run("wait 6");
        Assert.Same(scene.results, scene.shown);
        Assert.Equal(60, scene.camera.transform.position.x);
        Assert.Equal((8f, -8, "0"), (penaltyArea.missedNote, penaltyArea.anim.GetInteger("HealthIndex"), Find<Results>().comboText.text));

        Run("enter");
        Assert.Same(scene.level, scene.shown);
        Assert.NotSame(failed, scene.level);
        Assert.Equal((0f, 10), (Find<HitBox>().currentScore, Find<SpeedAdjuster>().transform.childCount));

        Run("wait 7", "downArrow", "enter");
        Assert.Same(scene.mainMenu, scene.shown);
        Assert.Equal(0, scene.camera.transform.position.x);
    }

    [Fact]
    public void MusicStartsAdditionalDelayBeforeTheNotesReachTheLine()
    {
        // predelay 2 is the 8 units from the first note to the line at speed 4. The music is
        // expected to start additionalDelay 0.5 s before that, between 1.4 and 1.6 s.
        Run("enter", "enter", "wait 1.4");
        var adjuster = Find<SpeedAdjuster>();
        Assert.Equal(2, adjuster.predelay);
        Assert.False(adjuster.audioSource.isPlaying);
        Run("wait 0.2");
        Assert.True(adjuster.audioSource.isPlaying);
        adjuster.audioSource.Pause(); // the clip ends
        Run("wait 0.1");
        Assert.False(adjuster.audioSource.isPlaying);
    }

    [Fact]
    public void PauseFreezesTheSongAndThePauseMenuResumesOrQuits()
    {
        Run("enter", "enter", "wait 2", "escape");
        var note = Find<EnemyMove>().transform;
        var pauseMenu = Find<PauseMenu>();
        float x = note.position.x;
        // While paused, timeScale 0 makes deltaTime 0, so the note must not move and the space
        // must score nothing.
        Run("space", "wait 1");
        Assert.Equal((0f, true, true), (Time.timeScale, AudioListener.pause, pauseMenu.pauseMenuUI.activeSelf));
        Assert.Equal((x, 0f), (note.position.x, Find<HitBox>().perfectNote));

        var items = pauseMenu.pauseMenuUI.GetComponent<PauseMenuNavigator>().pauseItems;
        Run("downArrow", "wait 0.1", "upArrow");
        Assert.Equal((Color.yellow, Color.white), (ColorOf(items[0]), ColorOf(items[1])));
        Run("enter");
        Assert.Equal((1f, false, false), (Time.timeScale, AudioListener.pause, pauseMenu.pauseMenuUI.activeSelf));
        Run("escape", "escape");
        Assert.Equal(1, Time.timeScale);

        Run("escape", "wait 0.1", "downArrow", "enter");
        Assert.Same(scene.mainMenu, scene.shown);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BackgroundScrollsWithSpeedAndTime()
    {
        // Speed 0.1 for 1 s moves the offset by 0.1. The frames of the two enters add about 0.003,
        // which is lost when the offset prints to two places.
        Run("enter", "enter", "wait 1");
        Assert.Contains("background offset: (0.10, 0.00)", scene.Run("show"));
    }

    /// <summary>
    /// Accuracy is (perfect + great / 2) / all notes, as a percentage: 8 and 2 give 9 / 10 = 90,
    /// and 1, 1 and 2 give 1.5 / 4 = 37.5.
    /// </summary>
    [Theory]
    [InlineData(10, 0, 0, 100, "SS")]
    [InlineData(8, 2, 0, 90, "S")]
    [InlineData(6, 4, 0, 80, "A")]
    [InlineData(4, 6, 0, 70, "B")]
    [InlineData(2, 8, 0, 60, "C")]
    [InlineData(1, 1, 2, 37.5f, "D")]
    public void RankFollowsAccuracyWithGreatAtHalfAndMissAtNothing(float perfect, float great, float miss, float accuracy, string rank)
    {
        var screen = new GameObject("Results");
        screen.SetActive(false);
        var results = screen.AddComponent<Results>();
        results.hitBox = screen.AddComponent<HitBox>();
        results.penaltyArea = screen.AddComponent<PenaltyArea>();
        (results.hitBox.perfectNote, results.hitBox.greatNote, results.penaltyArea.missedNote) = (perfect, great, miss);
        Assert.Equal(accuracy, results.Accuracy(), 3);
        Assert.Equal(rank, results.GetRank());
    }

    [Fact]
    public void NoteInfoIsAValueKeyAndPrintsAsNameAndOctave()
    {
        // Two NoteInfo values built apart find the same entry, so equality and hashing go by name
        // and octave.
        var heard = new Dictionary<NoteInfo, int> { [new NoteInfo(NoteName.C, 4)] = 1 };
        heard[new NoteInfo(NoteName.C, 4)]++;
        Assert.Equal(2, heard[new NoteInfo(NoteName.C, 4)]);
        Assert.False(heard.ContainsKey(new NoteInfo(NoteName.C, 5)) || heard.ContainsKey(new NoteInfo(NoteName.D, 4)));
        Assert.Equal("C4", new NoteInfo(NoteName.C, 4).ToString());
    }
}
