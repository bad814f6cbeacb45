/*
 * Runs a single coroutine that fires OnTimePassed once, TimerSeconds after StartTimer is called.
 * timerCoroutine holds the running coroutine, so a second start or an extra stop is only logged
 * and otherwise ignored. With StartOnAwake set, Start begins the timer automatically.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{

    [SerializeField]
    private float m_TimerSeconds = 30f;

    [SerializeField]
    private bool StartOnAwake = true;

    [SerializeField]
    private UnityEngine.Events.UnityEvent OnTimePassed;

    public float TimerSeconds
    {
        get
        {
            return m_TimerSeconds;
        }
        set
        {
            m_TimerSeconds = value;
        }
    }

    private Coroutine timerCoroutine;

    private IEnumerator TimerMain()
    {
        // The duration is read when the coroutine starts, so changing TimerSeconds afterwards does
        // not affect a running timer.
        yield return new WaitForSeconds(m_TimerSeconds);
        OnTimePassed.Invoke();
        // Cleared after the event so the timer can be restarted; a StartTimer call from inside a
        // listener still sees the old coroutine and is refused.
        this.timerCoroutine = null;
    }

    public void StartTimer()
    {
        if (null == this.timerCoroutine)
        {
            this.timerCoroutine = StartCoroutine(this.TimerMain());
        }
        else
        {
            Debug.Log("タイマー実行中にまた開始されました。");
        }
    }

    public void StopTimer()
    {
        if (null != this.timerCoroutine)
        {
            this.StopCoroutine(this.timerCoroutine);
            this.timerCoroutine = null;
        }
        else
        {
            Debug.Log("タイマー停止中にまた停止されました。");
        }
    }

    void Start()
    {
        if (StartOnAwake)
        {
            StartTimer();
        }
    }
}
