/*
 * Watches an intro video and loads the scene named by sceneName, replacing the current scenes,
 * when the video stops playing or when a skip is pressed. A skip is Pause from any Rewired player,
 * or Space or Escape. Nothing is checked until delayBeforeSkip seconds after Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class IntroScript : MonoBehaviour
{
    public string sceneName = "SampleScene";
    public VideoPlayer videoPlayer;
    public float delayBeforeSkip = 5f;

    protected float skipTime;

    // Start is called before the first frame update
    void Start()
    {
        skipTime = Time.time + delayBeforeSkip;
    }

    // Update is called once per frame
    void Update()
    {
        // Until skipTime, input and video state are both ignored, so a video that has not started
        // playing yet cannot trigger the load early.
        if (Time.time < skipTime)
        {
            return;
        }

        foreach (var player in Rewired.ReInput.players.Players)
        {
            if (player.GetButtonDown("Pause"))
            {
                SkipIntro();
                return;
            }
        }

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Escape))
        {
            SkipIntro();
            return;
        }
        else
        {
            if (videoPlayer.isPlaying == false)
            {
                SkipIntro();
            }
        }
    }

    public void SkipIntro()
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
    }
}
