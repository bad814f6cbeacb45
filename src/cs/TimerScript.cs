/*
 * Counts down from the current difficulty's TimeCount, shows mm:ss text, and loads LoseScene at
 * zero. The remaining time lives in the static minute and seconds, so other scripts can read what
 * was left.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour
{
    public static int minute = 1;
    public static float seconds = 59;
    float totalTime;

    float oldSeconds;

    Text timerText;

    void Start()
    {
        minute = SettingManager.TimeCount / 60;
        // For example, a TimeCount of 125 gives minute 2 and seconds 5.
        seconds = SettingManager.TimeCount - 60 * minute;
        totalTime = minute * 60 + seconds;
        oldSeconds = 0f;
        timerText = GetComponent<Text>();

    }

    void Update()
    {
        if (totalTime <= 0)
        {
            return;
        }

        totalTime = minute * 60 + seconds;
        totalTime -= Time.deltaTime;
        // The cast applies before the division: 119.5 becomes 119, giving minute 1 and seconds
        // 59.5.
        minute = (int)totalTime / 60;
        seconds = totalTime - minute * 60;

        // The text is redrawn only when the whole-second part changes.
        if ((int)seconds != (int)oldSeconds)
        {
            timerText.text = string.Format("{0:00}:{1:00}", minute, Mathf.FloorToInt(seconds));
        }
        oldSeconds = seconds;

        if (totalTime <= 0)
        {
            Debug.Log("制限時間終了");
            SceneManager.LoadScene("LoseScene");
        }
    }
}
