/*
 * Counts down from timeToWait seconds in a coroutine, mirrors the remaining fraction on a slider
 * and raises a static event when time reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Slider timeSlider;
    public float timeToWait = 10;
    private float currentTime;

    public float CurrentTime
    {
        get
        {
            return currentTime;
        }
    }

    public static UnityEngine.Events.UnityEvent timerAtZero = new UnityEngine.Events.UnityEvent();

    private void Awake()
    {
        The.timer = this;
    }

    public void StartTimer()
    {
        // Stopping first keeps only one countdown running when a level restarts the timer.
        StopCoroutine("RunTimer");
        StartCoroutine("RunTimer");
    }

    public void StopTimer()
    {
        StopCoroutine("RunTimer");
    }

    private IEnumerator RunTimer()
    {
        currentTime = timeToWait;
        while (CurrentTime > 0)
        {
            currentTime -= Time.deltaTime;
            if (timeSlider != null)
            {
                // Fraction of time left, from 1 toward 0; with 10 seconds, 2.5 seconds in gives
                // 0.75.
                timeSlider.value = currentTime / timeToWait;
            }
            Debug.Log("current time: " + currentTime.ToString());
            yield return null;
        }
        timerAtZero.Invoke();
        StopTimer();
    }
}
