// The start: does Unity's part. It sets up Rewired's players and the scenes that the editor would hold,
// and runs the player loop in real time on the console's keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Runs a frame about 30 times a second until the game quits.
/// </summary>
public static class Program
{
    public static TMPro.TMP_Text timeText;

    /// <summary>
    /// Setup runs before the first load so that the players and scene builders exist. LoadScene
    /// only records the name, so Intro is built at the end of the first RunFrame. The loop ends
    /// only when Application.Quit raises quitting, which sets quit through this handler.
    /// </summary>
    public static void Main()
    {
        Setup();
        bool quit = false;
        Application.quitting += () => quit = true;
        SceneManager.LoadScene("Intro", LoadSceneMode.Single);
        var clock = System.Diagnostics.Stopwatch.StartNew();
        string shown = null;
        while (!quit)
        {
            // Sleeping 33 ms gives roughly 30 frames a second. The measured elapsed time becomes
            // deltaTime, so a slow frame advances game time by its true length.
            System.Threading.Thread.Sleep(33);
            // The console only reports presses, so each key counts once, in the next frame. Keys
            // with no KeyCode of the same name fail TryParse and are dropped: for example,
            // ConsoleKey.Enter becomes "Return", which parses to KeyCode.Return.
            var keys = new List<KeyCode>();
            while (Console.KeyAvailable)
            {
                // The console's keys are named as Unity's, but for Spacebar and Enter.
                var key = Console.ReadKey(true).Key;
                if (Enum.TryParse(key == ConsoleKey.Spacebar ? "Space" : key == ConsoleKey.Enter ? "Return" : key.ToString(), out KeyCode code))
                {
                    keys.Add(code);
                }
            }

            // The name is read before the frame because a scene switch happens at the frame's end;
            // comparing afterwards tells whether this frame switched.
            string scene = SceneManager.activeSceneName;
            PlayerLoop.RunFrame((float)clock.Elapsed.TotalSeconds, keys.ToArray());
            // Restarting right after the frame makes the next deltaTime cover the sleep, key
            // reading and printing.
            clock.Restart();
            // A scene that has just loaded shows from the next frame on, once its scripts have started.
            string line = scene == SceneManager.activeSceneName ? Screen() : shown;
            // shown starts null, so the first Intro line prints. After that, an unchanged screen
            // is not printed again each frame.
            if (line != shown)
            {
                Console.WriteLine(shown = line);
            }
        }
    }

    /// <summary>
    /// Sets up the players and registers the scenes by name.
    /// </summary>
    public static void Setup()
    {
        // Clearing lets Setup run again, as each test does, without adding players twice. Players
        // 2 and 3 have empty key maps, so their joystickCount is 0 and they count as disconnected.
        ReInput.players.Players.Clear();
        ReInput.players.Players.AddRange(new[]
        {
            Keyboard(0, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.Return, KeyCode.P),
            Keyboard(1, KeyCode.W, KeyCode.S, KeyCode.E, KeyCode.Q),
            new Player(2, new()),
            new Player(3, new()),
        });
        SceneManager.scenes["Intro"] = Intro;
        SceneManager.scenes["SampleScene"] = SampleScene;
    }

    /// <summary>
    /// Vertical's first key gives +1 and its second -1 through Player.GetAxis. Only presses made in
    /// the current frame count.
    /// </summary>
    static Player Keyboard(int id, KeyCode up, KeyCode down, KeyCode confirm, KeyCode pause)
    {
        return new Player(id, new Dictionary<string, KeyCode[]>
        {
            ["Vertical"] = new[] { up, down }, ["Confirm"] = new[] { confirm }, ["Pause"] = new[] { pause },
        });
    }

    /// <summary>
    /// The VideoPlayer takes its start from Time.time when SwitchScene builds it, so the 8 seconds
    /// run from that frame's end.
    /// </summary>
    static void Intro()
    {
        var videoPlayer = new GameObject("Intro video").AddComponent<VideoPlayer>();
        videoPlayer.length = 8f;
        new GameObject("Intro").AddComponent<IntroScript>().videoPlayer = videoPlayer;
    }

    /// <summary>
    /// AddComponent sends Awake at once, before the fields below are assigned; they are all set by
    /// the time Start runs on the next frame.
    /// </summary>
    static void SampleScene()
    {
        new GameObject("GameMaster").AddComponent<GameMaster>();
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.mainMenuParent = new GameObject("Main menu").AddComponent<RectTransform>();
        menu.controlsMenuParent = new GameObject("Controls: Up/Down or W/S, Enter or E, P or Q").AddComponent<RectTransform>();
        menu.gameOverMenuParent = new GameObject("Game over").AddComponent<RectTransform>();
        // The order fixes the indices: Play is 0, Controls is 1 and Quit is 2.
        menu.buttons = new[] { MenuButton("Play", menu.PlayGame), MenuButton("Controls", menu.DisplayControls), MenuButton("Quit", menu.QuitGame) };
        menu.playerImages = Enumerable.Range(1, 4).Select(i => new GameObject("Player " + i).AddComponent<Image>()).ToArray();
        menu.playerConnectedColor = new Color(0f, 1f, 0f);
        menu.playerDisconnectedColor = new Color(0.5f, 0.5f, 0.5f);
        timeText = new GameObject("Time").AddComponent<TMPro.TMP_Text>();
        var timeUI = new GameObject("TimeUI").AddComponent<TimeUI>();
        // The field is non-public, so it is set through reflection, and the name must match
        // TimeUI's field exactly.
        typeof(TimeUI).GetField("timeText", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(timeUI, timeText);
    }

    static SelectableButton MenuButton(string name, Action onClick)
    {
        var gameObject = new GameObject(name);
        gameObject.AddComponent<Button>().onClick.AddListener(onClick);
        gameObject.AddComponent<Image>();
        var button = gameObject.AddComponent<SelectableButton>();
        button.unselectedColor = new Color(0.3f, 0.3f, 0.3f);
        button.selectedColor = new Color(1f, 0.8f, 0f);
        button.selectedGlowColor = Color.white;
        return button;
    }

    /// <summary>
    /// One line of what the screen shows.
    /// </summary>
    static string Screen()
    {
        if (SceneManager.activeSceneName == "Intro")
        {
            return "Intro video plays";
        }

        var menu = MainMenu.Instance;
        // Only active panels are listed, by GameObject name.
        var panels = new[] { menu.mainMenuParent, menu.controlsMenuParent, menu.gameOverMenuParent }.Where(p => p.gameObject.activeSelf).Select(p => p.name);
        // Buttons appear only while the main menu is open, with the selected one in brackets.
        var buttons = menu.buttons.Where(b => menu.mainMenuOpened).Select(b => b.IsSelected ? "[" + b.name + "]" : b.name);
        var players = menu.playerImages.Select(i => i.name + (i.color.Equals(menu.playerConnectedColor) ? " connected" : " not connected"));
        // The parts are joined with " | " in this order: panels, buttons, four player states,
        // cursor state, then the time text.
        return string.Join(" | ", panels.Concat(buttons).Concat(players).Append(Cursor.visible ? "cursor shown" : "cursor hidden").Append(timeText.text));
    }
}
