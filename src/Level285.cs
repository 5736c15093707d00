/*
 * Babies shake in a loop while a snake sound repeats every 5 seconds. Pressing the big turtle
 * swaps it for a swipeable version, and swiping that plays the Animator's anim state, kills the
 * baby shakes and ends the sound loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class Level285 : MonoBehaviour
{
    public AudioClip snakeSound;
    public AudioClip headTouchSound;
    public AudioClip flySound;
    public ButtonExtended turtleBig;
    public SwipeableItem turtleBigSwipeable;
    public RectTransform[] babies;

    public float shakeDur = 0.5f;
    public float shakeStr = 5;
    public int shakeVib = 10;

    private bool over;

    private void Start() {
        this.StartCoroutine(PlaySsh());

        turtleBig.onPress.AddListener(delegate {
            headTouchSound.Play();
            turtleBig.gameObject.ReplaceWith(turtleBigSwipeable.gameObject);
        });

        turtleBigSwipeable.onSwiped.AddListener(delegate {
            turtleBigSwipeable.enabled = false;
            GetComponent<Animator>().Play("anim");
            flySound.Play();
            over = true;
            DOTween.Kill("baby");
        });

        foreach(RectTransform r in babies) {
            // Infinite Yoyo loops move each baby shakeStr units along x and back. The shared baby
            // id lets the swipe handler kill all of them at once.
            r.DOAnchorPosX(shakeStr,shakeDur,false).SetRelative(true).SetLoops(-1,LoopType.Yoyo).SetId("baby");
        }
    }

    public void Win() {
        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
    }

    private IEnumerator PlaySsh() {
        // over is checked after each wait and before each play, so no sound plays once the swipe
        // has set it.
        while(true) {
            yield return new WaitForSeconds(5);
            if(over) break;

            snakeSound.Play();
        }
    }
}
