/*
 * Tests the level and menu scenes through the stub engine by faking trigger messages, input and
 * frames. Every test starts from a freshly built Level1 with empty PlayerPrefs, then uses small
 * helpers to reach canvas children, send start-line triggers and open the hint. The cases cover
 * when the hint appears and closes, the settings that turn it off, the start line and ghost, the
 * run timer, the result panel's best time, the menu buttons and UnenableImage.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

// One class: xunit runs its tests in turn on the engine's shared state.
public class GameTests
{
    /// <summary>
    /// xunit makes a new instance for every test, so this runs before each one; it is needed
    /// because the engine's objects and PlayerPrefs are static and would otherwise carry over.
    /// </summary>
    public GameTests() {
        PlayerPrefs.DeleteAll();
        RegisterScenes();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Goes through Transform.Find because the panels may be inactive, and GameObject.Find skips
    /// inactive objects.
    /// </summary>
    static GameObject Canvas(string child) => GameObject.Find("Canvas").transform.Find(child).gameObject;
    static bool HintShown => Canvas("TutorialPanel").activeSelf;
    static string Score => Canvas("Score").GetComponent<Text>().text;
    static bool Frozen => GameObject.Find("Player").GetComponent<Rigidbody>().isKinematic;
    /// <summary>
    /// other names the object whose Collider is sent, so a collider that is not the player can be
    /// tried too.
    /// </summary>
    static void Line(string message, string other = "Player") =>
        GameObject.Find("StartLine").SendMessage(message, GameObject.Find(other).GetComponent<Collider>());
    /// <summary>
    /// After one starting frame, the default 11 frames put 1.1 s after StartDelayForTutorial; the
    /// first test shows 0.9 s is too early and 1.1 s enough for the hint.
    /// </summary>
    static void OpenHint(int frames = 11) {
        Frames(1);
        GameObject.Find("GameManager").GetComponent<TutorialManager>().StartDelayForTutorial();
        Frames(frames);
    }
    /// <summary>
    /// These touches last one frame, since the engine empties Input.touches at the end of each
    /// frame.
    /// </summary>
    static void Touch(float y) => Input.touches = new[] { new Touch { position = new Vector2 { y = y } } };

    [Fact]
    public void HintShowsAfterItsDelayAndClosesOnAKeyOrAHighTouch() {
        OpenHint(9);
        Assert.False(HintShown);
        Frames(2);
        Assert.True(HintShown && Frozen && !Canvas("Score").activeSelf);
        Input.anyKeyDown = true;
        Input.mouseButtonDown = 0;
        Screen.height = 1000;
        // With the screen 1000 high, this frame with a key, a mouse press and a touch at y 300
        // must leave the hint open; the next frame's touch at y 301 alone closes it.
        Touch(300);
        Frames(1);
        Assert.True(HintShown);
        Touch(301);
        Frames(1);
        Assert.True(!HintShown && !Frozen && Canvas("Score").activeSelf);
    }

    [Theory]
    [InlineData("GlobalTutorialConfig")]
    [InlineData("IsPlayerTutorialEnabled")]
    public void EachSettingTurnsTheHintOff(string key) {
        // One setting is stored as an int and the other as a string; the stub's typed getters
        // return the default when the stored type differs.
        if (key == "GlobalTutorialConfig") PlayerPrefs.SetInt(key, 0);
        else PlayerPrefs.SetString(key, "false");
        OpenHint();
        Assert.False(HintShown);
    }

    [Fact]
    public void NoMoreHintClosesItNowAndOnTheNextLoad() {
        OpenHint();
        GameObject.Find("GameManager").GetComponent<SetTutorialLocalConfig>().NoMoreHintOnThisLevel();
        Frames(1);
        Assert.False(HintShown);
        // Reloading rebuilds every object but keeps PlayerPrefs, so the second check shows the
        // choice outlives the scene.
        SceneManager.LoadScene(0);
        OpenHint();
        Assert.False(HintShown);
    }

    [Fact]
    public void StartLineShowsTheTextAndStartsTheRunOnlyForThePlayer() {
        var model = GameObject.FindObjectOfType<Clone>().model;
        new GameObject("Rock").AddComponent<Collider>();
        Line("OnTriggerEnter", "Rock");
        Line("OnTriggerExit", "Rock");
        Frames(2);
        // A rock's triggers leave the score text at its initial null and the ghost hidden.
        Assert.True(Score == null && !model.activeSelf);
        Line("OnTriggerEnter");
        Assert.Equal("Leave the line to start!", Score);
        PlayerPrefs.SetString("Language", "Chinese");
        Line("OnTriggerEnter");
        Assert.Equal("离开起跑线开始计时！", Score);
        Line("OnTriggerExit");
        Frames(2);
        // Two 0.1 s frames after leaving the line give 0.2, which "##.00" formats as ".20",
        // because # drops the leading zero.
        Assert.Equal(".20s", Score);
        // Over those two frames the ghost played its first two positions, z 1 then z 2.
        Assert.True(model.activeSelf && model.transform.position.z == 2);
    }

    [Fact]
    public void RunTimeStopsDuringTheHintAndIsStored() {
        Line("OnTriggerExit");
        OpenHint();
        string paused = Score;
        Frames(3);
        Assert.Equal(paused, Score);
        Input.anyKeyDown = true;
        Frames(3);
        Assert.NotEqual(paused, Score);
        // The stored float, formatted the same way, must match the shown score.
        Assert.Equal(PlayerPrefs.GetFloat("Level1Time").ToString("##.00") + "s", Score);
    }

    static TimerDisplay Timer => Canvas("ResultPanel").GetComponent<TimerDisplay>();

    static string Result(float time) {
        SceneManager.LoadScene(0);
        // Prefs are not cleared between calls, so each result sees the best of the earlier ones:
        // after 12, a run of 15 keeps Best 12, and 10 becomes the new best.
        if (time > 0) PlayerPrefs.SetFloat("Level1Time", time);
        // Activated before the frame so TimerDisplay starts only after the time has been stored.
        Canvas("ResultPanel").SetActive(true);
        Frames(1);
        return Timer.ScoreText.text + " " + Timer.BestTime.text + " " + Timer.NewRecord.enabled;
    }

    [Fact]
    public void ResultPanelShowsTheTimeTheBestAndARecord() {
        Assert.Equal(".00s Best: .00s True", Result(0));
        Assert.Equal("12.00s Best: 12.00s True", Result(12));
        Assert.Equal("15.00s Best: 12.00s False", Result(15));
        Assert.Equal("10.00s Best: 10.00s True", Result(10));
        Timer.Retry();
        Assert.False(Canvas("ResultPanel").activeSelf);
        Timer.GoToHome();
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuButtonsOpenPagesAndHideTheirOwn() {
        SceneManager.LoadScene(1);
        // A stray button with no NextPage set, whose first frame must log the warning checked
        // below; Console is redirected because the stub's Debug writes to it.
        new GameObject("Stray").AddComponent<Button>().gameObject.AddComponent<UI_individual_button>();
        var log = new StringWriter();
        Console.SetOut(log);
        Frames(1);
        Assert.Contains("Unworkable button [Stray]", log.ToString());
        var main = GameObject.Find("MainPage");
        var levels = GameObject.Find("Play").GetComponent<UI_individual_button>().NextPage;
        var click = GameObject.Find("Play").GetComponent<Button>().onClick;
        // After KeepDisplay, the first click must leave MainPage shown, while the second click
        // hides it.
        main.GetComponent<UI_individual_page>().KeepDisplay();
        click.Invoke();
        Assert.True(main.activeSelf && levels.gameObject.activeSelf);
        click.Invoke();
        Assert.True(!main.activeSelf && levels.gameObject.activeSelf);
        levels.DeactivatePage();
        Assert.False(levels.gameObject.activeSelf);
    }

    [Fact]
    public void UnenableHidesTheImagesObject() {
        var image = new GameObject("Image");
        image.AddComponent<UnenableImage>().Unenable();
        Assert.False(image.activeSelf);
    }
}
