/*
 * Both swipe options on the horn call Swiped, and the over flag lets only the first swipe play the
 * horn, stretch it, wake the guy and spawn the win prefab.
 */
using UnityEngine;
using DG.Tweening;

public class Level293 : MonoBehaviour
{
    public AudioClip dudukSound, jumpSound;
    public SwipeableItem horn;
    public GameObject guySleeping, guyAwake;    

    bool over;

    void Start()
    {
        horn.swipeOptions[0].onSwiped.AddListener(Swiped);
        horn.swipeOptions[1].onSwiped.AddListener(Swiped);
    }

    void Swiped() 
    {
        if(over)
        {
            return;
        }

        over = true;
        dudukSound.Play();
        // Two 0.5 s yoyo loops take one second before the awake guy appears and jumps 250 units up
        // from his position.
        horn.GetComponent<RectTransform>().DOScaleY(1.5f, .5f).SetLoops(2, LoopType.Yoyo).OnComplete(()=>
        {
            jumpSound.Play();
            guySleeping.ReplaceWith(guyAwake);
            guyAwake.GetComponent<RectTransform>().DOAnchorPosY(250f, .5f).SetRelative().OnComplete(() =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });
    }
}
