using UnityEngine;

/// <summary>
/// Countdown of the horse's rest. Time left is kept in seconds.
/// </summary>
public class TimerHorseWait : MonoBehaviour
{
    // Length of one rest in minutes.
    public float minutes = 5;
    [HideInInspector]
    public bool TimeFinished;

    private float timeLeft;
    private bool running;
    private bool started;
    // Set by SetTime, so the next UnPauseTimer goes on from the restored time.
    private bool timeRestored;

    void Update()
    {
        if (running && !TimeFinished)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                timeLeft = 0;
                TimeFinished = true;
                running = false;
            }
        }
    }

    /// <summary>
    /// Runs the countdown. A new one starts from minutes when none has run yet or the last one
    /// finished; otherwise it goes on from what is left.
    /// </summary>
    public void UnPauseTimer()
    {
        if (!timeRestored && (!started || TimeFinished))
        {
            timeLeft = minutes * 60;
            TimeFinished = false;
        }
        timeRestored = false;
        started = true;
        running = true;
    }

    /// <summary>
    /// Stops the countdown and keeps what is left.
    /// </summary>
    public void PauseTimer()
    {
        running = false;
    }

    /// <summary>
    /// Time left as minutes:seconds, for example "04:59".
    /// </summary>
    public string GetTime()
    {
        int total = Mathf.FloorToInt(timeLeft);
        return string.Format("{0:00}:{1:00}", total / 60, total % 60);
    }

    /// <summary>
    /// Time left as (hours, minutes, seconds); seconds keep their fraction.
    /// </summary>
    public Vector3 GetSaveTime()
    {
        int hours = Mathf.FloorToInt(timeLeft / 3600);
        int mins = Mathf.FloorToInt((timeLeft - hours * 3600) / 60);
        float seconds = timeLeft - hours * 3600 - mins * 60;
        return new Vector3(hours, mins, seconds);
    }

    /// <summary>
    /// Sets the time left to x hours + y minutes + z seconds. Parts may be negative; a total at or
    /// below 0 finishes the countdown.
    /// </summary>
    public void SetTime(Vector3 time)
    {
        timeLeft = Mathf.Max(0, time.x * 3600 + time.y * 60 + time.z);
        TimeFinished = timeLeft <= 0;
        started = true;
        timeRestored = true;
    }
}
