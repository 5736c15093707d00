/*
 * Wins once GameManager.orientation has read PortraitUpsideDown for maxTime seconds in a row; any
 * other reading resets the timer, so one second upside down followed by a flip starts over from
 * zero.
 */
using UnityEngine;


public class Level269 : MonoBehaviour
{

    public float maxTime = 1.5f;

    private float curTime;
    private bool over;


    void Start()
    {

    }

    private void Update()
    {
        if (over) return;

        if (GameManager.orientation == DeviceOrientation.PortraitUpsideDown)
        {
            curTime += Time.deltaTime;
            if (curTime >= maxTime)
            {
                over = true;
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            }
        }
        else
        {
            curTime = 0;
        }
    }

}
