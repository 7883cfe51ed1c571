/*
 * Each frame writes GameMaster's currentTime, in seconds, into timeText as zero-padded minutes and
 * seconds.
 */
using UnityEngine;

public class TimeUI : MonoBehaviour
{
    [SerializeField] private TMPro.TMP_Text timeText;

    // Update is called once per frame
    void Update()
    {
        float seconds = GameMaster.Instance.currentTime;

        string Minutesstring = "";
        string Secondsstring = "";

        // For example, 125.7 s gives minutes 2 and secondsLeft 5, shown as "02:05"; 100 minutes or
        // more print with three digits.
        float minutes = Mathf.Floor(seconds / 60);
        float secondsLeft = Mathf.Floor(seconds % 60);

        if (minutes < 10)
        {
            Minutesstring = "0" + minutes.ToString();
        }
        else
        {
            Minutesstring = minutes.ToString();
        }

        if (secondsLeft < 10)
        {
            Secondsstring = "0" + Mathf.RoundToInt(secondsLeft).ToString();
        }
        else
        {
            Secondsstring = Mathf.RoundToInt(secondsLeft).ToString();
        }

        timeText.text = Minutesstring + ":" + Secondsstring;
    }
}
