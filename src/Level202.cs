/*
 * Runs a puzzle in which the buttons must be pressed in array order while the device is held in
 * landscape-left, which launches the rocket. Start gives each button a press handler, and Update
 * keeps isLeft in step with the device orientation and turns each button's first child to match.
 * Pressing the fifth button launches the rocket. Two seconds later it shows the success marker if
 * isLeft is set, or else a failure marker whose destruction calls Res. A press out of order shows
 * the failure marker at that button and calls Res at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level202 : MonoBehaviour
{
    /// <summary>
    /// Filled in Start from the rocket and written back by Res, so each retry starts from the same
    /// place.
    /// </summary>
    private Vector2 startPos = Vector2.zero;
    public AudioClip rocketSound, blinkSound;
    public ButtonExtended[] btns;
    public RectTransform rocket;
    /// <summary>
    /// Counts the buttons pressed in order so far, which is also the index of the next button
    /// expected.
    /// </summary>
    int count;
    private bool isLeft = false;

    // Start is called before the first frame update
    void Start()
    {
        startPos = rocket.GetComponent<RectTransform>().anchoredPosition;
        for (int i = 0; i < btns.Length; i++)
        {
            // Copies the loop index so that each listener keeps its own value instead of sharing
            // i.
            int curInd = i;
            btns[i].onPress.AddListener(() =>
            {
                if (count == curInd)
                {
                    AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                    count++;
                    btns[curInd].gameObject.SetActive(false);
                    // The check is fixed at 5, so the launch happens only when btns has at least
                    // five entries and btns[4] is pressed in turn.
                    if (count == 5)
                    {
                        AudioManager.instance.Play(rocketSound);
                        // The tween is speed-based, so 350 is units per second. SetId(rocket) lets
                        // Res kill this move and the flame pulse with one call.
                        rocket.DOAnchorPosX(5000, 350).SetSpeedBased(true).SetId(rocket);
                        rocket.transform.GetChild(0).gameObject.SetActive(true);
                        rocket.transform.GetChild(0).DOScale(1.2f, .25f).SetLoops(-1, LoopType.Yoyo).SetId(rocket);
                        if (isLeft == true)
                        {
                            this.WaitAndDo(2, () =>
                            {
                                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                            });
                        }
                        else
                        {
                            this.WaitAndDo(2, () =>
                            {
                                Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res);
                            });
                        }
                    }
                }
                else
                {
                    Instantiate(GameManager.instance.wrongPrefab, btns[curInd].transform.position,Quaternion.identity, transform);
                        Res();
                }
            });
        }
    }

    private void Res()
    {
        // Both rocket tweens are killed before the position is reset, or the running move would
        // carry the rocket away again.
        DOTween.Kill(rocket);
        rocket.transform.GetChild(0).gameObject.SetActive(false);
        rocket.GetComponent<RectTransform>().anchoredPosition = startPos;
        foreach (ButtonExtended btn in btns)
        {
            btn.gameObject.SetActive(true);
        }
        count = 0;
    }

    private void Update()
    {
        var orientation = GameManager.orientation;
        if (orientation!=DeviceOrientation.LandscapeLeft && isLeft == true)
        {
            isLeft = false;
            foreach (ButtonExtended btn in btns)
            {
                btn.transform.GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
        else if(isLeft == false && orientation == DeviceOrientation.LandscapeLeft)
        {
            isLeft = true;
            AudioManager.instance.Play(blinkSound);
            foreach (ButtonExtended btn in btns)
            {
                btn.transform.GetChild(0).localRotation = Quaternion.Euler(0, 0, -90);
            }
        }
    }
}
