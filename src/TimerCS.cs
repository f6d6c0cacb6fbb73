using UnityEngine;

/// <summary>
/// Elapsed time of the level. It counts Time.deltaTime, so it also stops while Time.timeScale is 0.
/// </summary>
public class TimerCS : MonoBehaviour
{
    private float elapsed;
    private bool running;

    void Update()
    {
        if (running)
        {
            elapsed += Time.deltaTime;
        }
    }

    public void UnPauseTimer()
    {
        running = true;
    }

    public void PauseTimer()
    {
        running = false;
    }

    /// <summary>
    /// Elapsed time as minutes:seconds, for example "01:05".
    /// </summary>
    public string GetTime()
    {
        int total = Mathf.FloorToInt(elapsed);
        return string.Format("{0:00}:{1:00}", total / 60, total % 60);
    }
}
