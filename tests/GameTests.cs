/*
 * Each test calls Load, which runs Setup and rebuilds a scene, then drives PlayerLoop.RunFrame
 * with chosen frame lengths and keys. It checks the scene name, MainMenu fields, colours and the
 * time text. Time.time is static and is never reset, so it keeps growing across tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Runs the program's own scenes frame by frame on chosen keys, one test a job.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The first zero-length frame switches to and builds the scene, and the second runs the new
    /// objects' Start, so no time passes before a test's own frames.
    /// </summary>
    static void Load(string sceneName)
    {
        Program.Setup();
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
        PlayerLoop.RunFrame(0f);
        PlayerLoop.RunFrame(0f);
    }

    static void AssertScene(string sceneName, float deltaTime, params KeyCode[] keys)
    {
        PlayerLoop.RunFrame(deltaTime, keys);
        Assert.Equal(sceneName, SceneManager.activeSceneName);
    }

    [Fact]
    public void IntroIsSkippedAfterTheDelayOrLeftWhenTheVideoEnds()
    {
        // With any of these keys the scene stays Intro at 4.9 s but leaves at 5.1 s.
        foreach (var key in new[] { KeyCode.Space, KeyCode.Escape, KeyCode.Q })
        {
            Load("Intro");
            AssertScene("Intro", 4.9f, key);
            AssertScene("SampleScene", 0.2f, key);
        }

        // Without keys, Intro stays at 7.9 s and leaves once 8.1 s passes the video's 8-second
        // length.
        Load("Intro");
        AssertScene("Intro", 7.9f);
        AssertScene("SampleScene", 0.2f);
    }

    [Fact]
    public void MenuSelectionWrapsIsLockedForEveryoneAndGlows()
    {
        Load("SampleScene");
        var menu = MainMenu.Instance;
        // Up wraps from Play to Quit. S from the other player 0.1 s later leaves the index at 2,
        // as the lock holds for every player.
        PlayerLoop.RunFrame(0.1f, KeyCode.UpArrow);
        PlayerLoop.RunFrame(0.1f, KeyCode.S);
        Assert.Equal(2, menu.currentButtonIndex);
        PlayerLoop.RunFrame(1f, KeyCode.DownArrow);
        Assert.Equal(0, menu.currentButtonIndex);
        var image = menu.CurrentButton.myButtonImage;
        var glow = image.color;
        // A one-second frame changes the selected button's colour, while the other buttons keep
        // unselectedColor.
        PlayerLoop.RunFrame(1f);
        Assert.NotEqual(glow, image.color);
        Assert.All(menu.buttons.Skip(1), b => Assert.Equal(b.unselectedColor, b.myButtonImage.color));
    }

    [Fact]
    public void PlayRunsTheClockToGameOverAndPauseStartsOver()
    {
        Load("SampleScene");
        var menu = MainMenu.Instance;
        var on = menu.playerConnectedColor;
        var off = menu.playerDisconnectedColor;
        Assert.Equal(new[] { on, on, off, off }, menu.playerImages.Select(i => i.color));
        PlayerLoop.RunFrame(0.1f, KeyCode.Return);
        Assert.False(menu.mainMenuOpened || Cursor.visible);
        // 125.7 s shows "02:05", since the fraction of a second is dropped.
        PlayerLoop.RunFrame(125.7f);
        Assert.Equal("02:05", Program.timeText.text);
        Assert.False(menu.gameOverMenuOpened);
        // With 54.3 s more, the clock reaches GameMaster's 180 s gameDuration.
        PlayerLoop.RunFrame(54.3f);
        Assert.True(menu.gameOverMenuOpened);
        // Q is player 1's pause key.
        PlayerLoop.RunFrame(0.1f, KeyCode.Q);
        Assert.Equal("00:00", Program.timeText.text);
        Assert.True(menu.mainMenuOpened && Cursor.visible && !menu.gameOverMenuOpened);
        Assert.Equal(0, menu.currentButtonIndex);
    }

    [Fact]
    public void ControlsScreenReturnsWithoutClickingTheMenu()
    {
        Load("SampleScene");
        var menu = MainMenu.Instance;
        // Down selects Controls, and E is player 1's confirm key.
        PlayerLoop.RunFrame(0.1f, KeyCode.DownArrow);
        PlayerLoop.RunFrame(0.1f, KeyCode.E);
        Assert.True(menu.controlsMenuOpened && !menu.mainMenuOpened);
        PlayerLoop.RunFrame(0.1f, KeyCode.Return);
        Assert.True(menu.mainMenuOpened && !menu.controlsMenuOpened);
    }

    [Fact]
    public void QuitRaisesQuitting()
    {
        Load("SampleScene");
        bool quit = false;
        Application.quitting += () => quit = true;
        // Up wraps to Quit, and Return clicks it.
        PlayerLoop.RunFrame(0.1f, KeyCode.UpArrow);
        PlayerLoop.RunFrame(0.1f, KeyCode.Return);
        Assert.True(quit);
    }
}
