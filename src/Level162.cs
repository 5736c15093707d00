/*
 * Runs a level with two pairs of UI pieces, one pair per side, that are dragged off screen. Each
 * frame, Update reads every piece's anchored x. A small piece that passes leftOutPos (left) or
 * rightOutPos (right) loses its dragging, slides further out and unlocks the big piece behind it.
 * The big pieces behave the same way, and once both are out the Animator plays "anim". PlaySound,
 * PlayRahat and Win are public methods that play a clip or spawn the success prefab.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level162 : MonoBehaviour
{
    public AudioClip outSCreenSound;
    public AudioClip sound1;
    public AudioClip sound2;
    public AudioClip sound3;

    public float leftOutPos;
    public float rightOutPos;
    /// <summary>
    /// Latches, so each slide and its sound fire once even though the piece stays past the
    /// threshold.
    /// </summary>
    bool leftSmallOut;
    bool rightSmallOut;
    bool leftBigOut;
    bool rightBigOut;


    public RectTransform leftBig;
    public RectTransform leftSmall;
    public RectTransform rightBig;
    public RectTransform rightSmall;

    public void PlaySound()
    {
        AudioManager.instance.Play(sound3);
    }

    private void Start()
    {
        AudioManager.instance.Play(sound1);
    }

    public void PlayRahat()
    {
        AudioManager.instance.Play(sound2);
    }

    private void Update()
    {
        if (!leftSmallOut && leftSmall.anchoredPosition.x < leftOutPos)
        {
            leftSmall.GetComponent<DraggableItem>().enabled = false;
            // SetRelative makes -500 an offset from the current x, and SetSpeedBased reads 100 as
            // units per second, so the slide lasts 500 / 100 = 5 seconds.
            leftSmall.DOAnchorPosX(-500, 100).SetSpeedBased().SetRelative();
            outSCreenSound.Play();
            // The big piece becomes draggable only after the small piece in front of it is gone.
            leftBig.GetComponent<DraggableItem>().enabled = true;
            leftSmallOut = true;
        }

        if (!rightSmallOut && rightSmall.anchoredPosition.x > rightOutPos)
        {
            rightSmall.GetComponent<DraggableItem>().enabled = false;
            rightSmall.DOAnchorPosX(500, 100).SetSpeedBased().SetRelative();
            outSCreenSound.Play();
            rightBig.GetComponent<DraggableItem>().enabled = true;
            rightSmallOut = true;
        }

        if (!leftBigOut && leftBig.anchoredPosition.x < leftOutPos)
        {
            leftBig.GetComponent<DraggableItem>().enabled = false;
            leftBig.DOAnchorPosX(-500, 100).SetSpeedBased().SetRelative();
            outSCreenSound.Play();
            leftBigOut = true;

            // Checked in both big-piece branches, so the animation starts from whichever side
            // finishes second.
            if (leftBigOut && rightBigOut)
            {
                GetComponent<Animator>().Play("anim");
            }
        }

        if (!rightBigOut && rightBig.anchoredPosition.x > rightOutPos)
        {
            rightBig.GetComponent<DraggableItem>().enabled = false;
            rightBig.DOAnchorPosX(500, 100).SetSpeedBased().SetRelative();
            outSCreenSound.Play();
            rightBigOut = true;

            if (leftBigOut && rightBigOut)
            {
                GetComponent<Animator>().Play("anim");
            }
        }
    }

    public void Win()
    {
        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
    }
}
