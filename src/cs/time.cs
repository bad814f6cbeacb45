/*
 * Shows TimerScript's remaining time as mm:ss once at Start, and loads the opening scene when
 * Submit is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class time : MonoBehaviour
{
    Text timer;
    void Start()
    {
        // The static values hold whatever remained at the timer's last update.
        float minutes = TimerScript.minute; // 分
        float seconds = TimerScript.seconds; // 秒

        timer = this.GetComponent<Text>();
        timer.text = string.Format("{0:00}:{1:00}", minutes, Mathf.FloorToInt(seconds));
    }

    void Update()
    {
        if (Input.GetButtonDown("Submit"))
            SceneManager.LoadScene("opening");

    }


}
