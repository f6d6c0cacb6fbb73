/*
 * Counts down from a start time given in minutes. It keeps separate minute, second and hundredth
 * counters for display, plus a running total in hundredths that decides when to stop. Start finds
 * the label and calls Init, and each Update ticks the counters down by the elapsed time and writes
 * them as minutes:seconds:hundredths. StoreScore appends the remaining total, in hundredths, to a
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CountdownTimer : MonoBehaviour
{
    public bool m_startTimer;
    UILabel lblTime;

    private float m_miliseconds;
    private float m_seconds;
    private float m_mins;

    public float m_startingMinutes = 3;
    private float m_totalmiliseconds;

    List<int> m_scores = new List<int>();

    void Start()
    {
        lblTime = GameObject.Find("LblTime").GetComponent<UILabel>();
        Init(m_startingMinutes);
    }

    void Update()
    {
        if (m_startTimer && m_totalmiliseconds >= 0)
        {
            // When the hundredths run out, borrow one second, or one minute with seconds reset to
            // 59 if none are left, then refill the hundredths to 99.
            if (m_miliseconds <= 0)
            {
                if (m_seconds <= 0)
                {
                    m_mins--;
                    m_seconds = 59;
                }
                else
                {
                    m_seconds--;
                }
                m_miliseconds = 99;
            }
            m_miliseconds -= Time.deltaTime * 100;
            // Once this total drops below zero, the running branch stops and the counters are
            // zeroed, so the label reads 0:0:00.
            m_totalmiliseconds -= Time.deltaTime * 100;
        }
        else if (m_totalmiliseconds <= 0)
        {
            m_miliseconds = 0;
            m_seconds = 0;
            m_mins = 0;
        }

        // Pads single-digit hundredths with a leading zero, so 7 shows as 07.
        if (((int)m_miliseconds) > 9)
        {
            this.lblTime.text = string.Format("{0}:{1}:{2}", m_mins, m_seconds, ((int)m_miliseconds));
        }
        else
        {
            this.lblTime.text = string.Format("{0}:{1}:0{2}", m_mins, m_seconds, ((int)m_miliseconds));
        }
    }

    public void Init(float p_startingTime)
    {
        // Example: 3.5 minutes gives 21000 hundredths, 3 minutes and 30 seconds.
        m_totalmiliseconds = p_startingTime * 60 * 100;
        m_mins = Mathf.FloorToInt(p_startingTime);
        m_seconds = Mathf.RoundToInt((p_startingTime - m_mins) * 60);
        m_startTimer = true;
    }

    public void PauseTimer(bool p_pause)
    {
        // Passing true lets Update count down, and false halts it.
        m_startTimer = p_pause;
    }

    public void StoreScore()
    {
        m_scores.Add((int)m_totalmiliseconds);
    }
}
