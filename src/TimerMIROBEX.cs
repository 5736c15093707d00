/*
 * Counts frames by adding one to timer on every Update.
 */
using UnityEngine;

public class TimerMIROBEX : MonoBehaviour
{
    private float timerStart;
    private float timer = 0;
    private void ResetTime()
    {
        timerStart = 0;
    }

    private float timerEnd = 360;

    void Update()
    {
        this.timer++;
    }
}
