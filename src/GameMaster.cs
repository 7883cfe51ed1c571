using UnityEngine;

/// <summary>
/// Holds the game state behind the menu and the clock: which players are connected, and the game
/// clock, which opens the game-over screen at gameDuration.
/// </summary>
public class GameMaster : MonoBehaviour
{
    public static GameMaster Instance { get; protected set; }

    public bool[] allPlayers = new bool[4];
    public float currentTime;
    public float gameDuration = 180f;

    protected bool clockRunning;

    void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        foreach (var player in Rewired.ReInput.players.Players)
        {
            allPlayers[player.id] = player.controllers.joystickCount > 0;
        }

        if (clockRunning)
        {
            currentTime += Time.deltaTime;
            if (currentTime >= gameDuration)
            {
                clockRunning = false;
                MainMenu.Instance.OpenGameOverMenu();
            }
        }
    }

    public void StartGame()
    {
        currentTime = 0f;
        clockRunning = true;
    }

    public void ResetGame()
    {
        clockRunning = false;
        currentTime = 0f;
    }
}
