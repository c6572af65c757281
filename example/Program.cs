/*
 * Builds two scenes and drives one play-through of the level, printing what the player would see.
 * RegisterScenes pairs each scene name with a method that builds its objects: Level builds the
 * manager, player, canvas with score and two hidden panels, start line and ghost, and Home builds
 * two menu pages and a Play button. Main loads the level, fakes trigger messages and a key press,
 * and advances the shared clock in fixed frames. It then opens the result panel, goes home and
 * clicks Play.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host: builds the scenes, runs frames and feeds input.
public static class Program
{
    public static void RegisterScenes() {
        // A scene's position in this list is the build index LoadScene takes, so 0 builds Level
        // and 1 builds Home.
        SceneManager.scenes = new() { ("Level1", Level), ("Home", Home) };
    }

    /// <summary>
    /// Creates a child object named name under parent and returns its new Text, whose text is null
    /// until something writes it.
    /// </summary>
    static Text Text(string name, GameObject parent) => new GameObject(name, parent.transform).AddComponent<Text>();

    static void Level() {
        var manager = new GameObject("GameManager");
        manager.AddComponent<TutorialManager>().IsTutorialRequired = true;
        manager.AddComponent<LanguageManagement>();
        manager.AddComponent<SetTutorialLocalConfig>();
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        var canvas = new GameObject("Canvas");
        var ui = canvas.AddComponent<GameUI>();
        ui.PrefName = "Level1Time";
        ui.score = Text("Score", canvas);
        // This panel starts inactive, so GameObject.Find skips it; Main and the tests reach it
        // through canvas.Find, which matches by parent and name.
        new GameObject("TutorialPanel", canvas.transform).SetActive(false);
        var panel = new GameObject("ResultPanel", canvas.transform);
        panel.SetActive(false);
        var result = panel.AddComponent<TimerDisplay>();
        result.ScoreText = Text("Time", panel);
        result.NewRecord = Text("NewRecord", panel);
        result.BestTime = Text("BestTime", panel);
        new GameObject("StartLine").AddComponent<StartLine>();
        var ghost = new GameObject("Clone").AddComponent<Clone>();
        ghost.model = new GameObject("Model", ghost.transform);
        ghost.model.SetActive(false);
        // Three recorded z values, 1, 2 and 3: after AppearClone, Clone.Update moves the model to
        // one per frame and then leaves it at z 3.
        ghost.positions = new[] { new Vector3 { z = 1 }, new Vector3 { z = 2 }, new Vector3 { z = 3 } };
    }

    static void Home() {
        var main = new GameObject("MainPage").AddComponent<UI_individual_page>();
        var levels = new GameObject("LevelsPage").AddComponent<UI_individual_page>();
        // The levels page starts hidden; the Play button's NextPage points at it.
        levels.gameObject.SetActive(false);
        var play = new GameObject("Play", new GameObject("Buttons", main.transform).transform);
        play.AddComponent<Button>();
        play.AddComponent<UI_individual_button>().NextPage = levels;
    }

    public static void Frames(int count) {
        // Each frame adds 0.1 s to Time.time, so Frames(10) moves the clock one second.
        for (int i = 0; i < count; i++) Engine.Frame(0.1f);
    }

    static void Main() {
        RegisterScenes();
        SceneManager.LoadScene(0);
        // One frame first, so every behaviour has had Awake, Start and one Update before the
        // lookups and messages below.
        Frames(1);
        var line = GameObject.Find("StartLine");
        var player = GameObject.Find("Player").GetComponent<Collider>();
        var canvas = GameObject.Find("Canvas").transform;
        var ghost = GameObject.FindObjectOfType<Clone>().model;
        void Show(string step) => Console.WriteLine(step + ": " + canvas.GetComponent<GameUI>().score.text + ", hint " +
            canvas.Find("TutorialPanel").gameObject.activeSelf + ", ghost " + ghost.activeSelf + " at " + ghost.transform.position.z);
        string Page() => "page " + GameObject.FindObjectOfType<UI_individual_page>().gameObject.name;
        // Passes the player's Collider as the argument to whichever start-line component has an
        // OnTriggerEnter method.
        line.SendMessage("OnTriggerEnter", player);
        Show("On the line");
        line.SendMessage("OnTriggerExit", player);
        GameObject.Find("GameManager").GetComponent<TutorialManager>().StartDelayForTutorial();
        Frames(2);
        Show("Left the line");
        Frames(9);
        Show("Hint due");
        Frames(5);
        Show("5 frames on");
        // The engine clears anyKeyDown at the end of each frame, so the key counts only in the
        // first of the next four frames.
        Input.anyKeyDown = true;
        Frames(4);
        Show("A key, 3 frames");
        var timer = canvas.Find("ResultPanel").GetComponent<TimerDisplay>();
        // The panel's TimerDisplay gets its first Awake, Start and Update only on the next frame,
        // because the engine calls components of active objects only.
        timer.gameObject.SetActive(true);
        Frames(1);
        Console.WriteLine("Result: " + timer.ScoreText.text + ", " + timer.BestTime.text + ", new record " + timer.NewRecord.enabled);
        timer.GoToHome();
        Frames(1);
        Console.WriteLine(SceneManager.GetActiveScene().name + ": " + Page());
        // In Home only Play carries a Button, so this is its click.
        GameObject.FindObjectOfType<Button>().onClick.Invoke();
        Console.WriteLine("Clicked: " + Page());
    }
}
