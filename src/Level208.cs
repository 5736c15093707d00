/*
 * Update steps through a small state machine that needs two turns. In state 0, landscape-right
 * swaps boxes[0] for boxes[1] and moves to state 1. In state 1, portrait-upside-down shows
 * boxes[2], moves to state 2 and wins 1.5 seconds later. State 2 matches no branch, so later turns
 * do nothing.
 */
using UnityEngine;

public class Level208 : MonoBehaviour
{
    public AudioClip rotateSound,rotateSound2;
    public GameObject[] boxes;
    private int state;
    // Update is called once per frame
    void Update()
    {
        var orientation = GameManager.orientation;

        if (state == 0)
        {
            if (orientation == DeviceOrientation.LandscapeRight)
            {
                state = 1;
                AudioManager.instance.Play(rotateSound);
                boxes[0].SetActive(false);
                boxes[1].SetActive(true);
            }
        }
        else if (state == 1)
        {
            if (orientation == DeviceOrientation.PortraitUpsideDown)
            {
                AudioManager.instance.Play(rotateSound2);
                state = 2;
                boxes[1].SetActive(false);
                boxes[2].SetActive(true);
                this.WaitAndDo(1.5f, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            }
        }
    }
}
