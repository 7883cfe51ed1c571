/*
 * Runs a singleton menu with three panels: main, controls and game over. Each panel's opened flag
 * is kept in step with its parent object's active state. Update checks the panels in a fixed
 * order. On the controls panel, Confirm returns to the main menu. On the game-over panel, Pause
 * resets the game through GameMaster and returns to the main menu. Only while the main menu is
 * open can the Vertical axis move the selection among buttons and Confirm click the current
 * button. Player indicators are also tinted only while the main menu is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last MainMenu to wake owns it.
    /// </summary>
    public static MainMenu Instance { get; protected set; }
    /// <summary>
    /// Indexing throws if buttons is empty or currentButtonIndex is out of range; the wrapping in
    /// Update keeps the index within range.
    /// </summary>
    public SelectableButton CurrentButton => buttons[currentButtonIndex];

    public RectTransform mainMenuParent;
    public RectTransform controlsMenuParent;
    public RectTransform gameOverMenuParent;

    public bool mainMenuOpened = false;
    public bool controlsMenuOpened = false;
    public bool gameOverMenuOpened = false;

    public SelectableButton[] buttons;
    public int currentButtonIndex;

    [Space]
    public Image[] playerImages;

    [Space]
    public float delayBetweenSelections = 0.7f;
    public Color playerConnectedColor = Color.white;
    public Color playerDisconnectedColor = Color.white;

    /// <summary>
    /// Holds the Time.time after which vertical input may move the selection again; it starts at
    /// zero, so the first move is accepted at once.
    /// </summary>
    protected float buttonsLockedUntilTime;

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Leaves only the main panel shown, with the first button selected.
        OpenMainMenu();
        CloseControlsMenu();
        CloseGameOverMenu();
    }

    // Update is called once per frame
    void Update()
    {
        // Each panel block returns after acting, so one Confirm press cannot both close the
        // controls panel and click a main-menu button in the same frame.
        if (controlsMenuOpened)
        {
            foreach (var player in Rewired.ReInput.players.Players)
            {
                if (player.GetButtonDown("Confirm"))
                {
                    CloseControlsMenu();
                    OpenMainMenu();
                    return;
                }
            }
        }

        if (gameOverMenuOpened)
        {
            foreach (var player in Rewired.ReInput.players.Players)
            {
                if (player.GetButtonDown("Pause"))
                {
                    // The reset runs before the main menu is reopened.
                    GameMaster.Instance.ResetGame();

                    CloseGameOverMenu();
                    OpenMainMenu();
                    return;
                }
            }
        }

        if (mainMenuOpened == false)
        {
            return;
        }

        foreach (var player in Rewired.ReInput.players.Players)
        {
            // The lock is shared by all players, so after any move every player's stick is ignored
            // for delayBetweenSelections seconds; a held stick steps about every 0.7 s at the
            // default.
            if (buttonsLockedUntilTime < Time.time)
            {
                float vertical = player.GetAxis("Vertical");
                if (vertical > 0f)
                {
                    // Up (a positive axis) moves to the previous button, wrapping from the first
                    // to the last; with 3 buttons, index 0 becomes 2.
                    currentButtonIndex--;
                    if (currentButtonIndex < 0)
                    {
                        currentButtonIndex = buttons.Length - 1;
                    }

                    buttonsLockedUntilTime = Time.time + delayBetweenSelections;
                    RefreshButtons();
                    // Ending the loop here means no Confirm is read this frame from this player or
                    // any later one.
                    break;
                }
                else if (vertical < 0f)
                {
                    // Down wraps forward with modulo; with 3 buttons, index 2 becomes 0.
                    currentButtonIndex = (currentButtonIndex + 1) % buttons.Length;
                    buttonsLockedUntilTime = Time.time + delayBetweenSelections;
                    RefreshButtons();
                    break;
                }
            }

            // Confirm is read even while movement is locked; the first player to press it clicks
            // once.
            if (player.GetButtonDown("Confirm"))
            {
                Debug.Log("Click on " + CurrentButton.name);
                CurrentButton.SimulateClick();
                break;
            }
        }

        // Requires playerImages and GameMaster.Instance.allPlayers to each hold at least four
        // entries; image i reflects player slot i.
        for (int i = 0; i < 4; i++)
        {
            playerImages[i].color = GameMaster.Instance.allPlayers[i] ? playerConnectedColor : playerDisconnectedColor;
        }
    }

    public void RefreshButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetSelected(i == currentButtonIndex);
        }
    }

    public void OpenMainMenu()
    {
        Cursor.visible = true;
        mainMenuOpened = true;
        mainMenuParent.gameObject.SetActive(true);
        // Reopening always resets the selection to the first button.
        currentButtonIndex = 0;

        RefreshButtons();
    }

    public void CloseMainMenu()
    {
        mainMenuOpened = false;
        mainMenuParent.gameObject.SetActive(false);
    }

    public void PlayGame()
    {
        // The cursor is hidden for play and shown again by OpenMainMenu.
        Cursor.visible = false;
        CloseMainMenu();
        GameMaster.Instance.StartGame();
    }

    public void DisplayControls()
    {
        CloseMainMenu();
        OpenControlsMenu();
    }

    public void OpenControlsMenu()
    {
        controlsMenuOpened = true;
        controlsMenuParent.gameObject.SetActive(true);
    }

    public void CloseControlsMenu()
    {
        controlsMenuOpened = false;
        controlsMenuParent.gameObject.SetActive(false);
    }

    public void OpenGameOverMenu()
    {
        gameOverMenuOpened = true;
        gameOverMenuParent.gameObject.SetActive(true);
    }

    public void CloseGameOverMenu()
    {
        gameOverMenuOpened = false;
        gameOverMenuParent.gameObject.SetActive(false);
    }

    public void QuitGame()
    {
        Debug.Log("Quit Game");
        Application.Quit();
    }
}
