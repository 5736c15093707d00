/*
 * Lets each arm be ripped off by a single swipe. The arm slides away along its own right direction
 * while its child image fades out. The swipe that brings the count to six waits for that arm's
 * slide to finish. Then it plays the death sound, swaps in the scared sprite and shrinks and fades
 * the body, winning the level afterwards.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level334 : MonoBehaviour
{
    public float dist = 150f;
    public float dur = 1f;

    public AudioClip armRipOffAudio;
    public AudioClip dieAudio;
    
    public Image body;
    public Sprite scaredSprite;

    public SwipeableItemV2[] arms;
    public int count;
    
    void Start()
    {
        foreach (var arm in arms)
        {
            arm.onSwiped.AddListenerOnce(()=>
            {
                armRipOffAudio.Play();
                
                count++;
                
                // transform.right is used as an anchored offset relative to the arm's current
                // place. For example, an arm facing world right with dist 150 moves 150 units
                // along x.
                var armTween = arm.GetComponent<RectTransform>().DOAnchorPos((Vector2)arm.transform.right * dist,dur).SetRelative(true);
                arm.transform.GetChild(0).GetComponent<Image>().DOColor(new Color(1,1,1,0),dur);
                
                // Only the sixth swipe triggers the end, so a level with fewer than six arms is
                // never won.
                if (count == 6)
                {
                    armTween
                        .OnComplete(()=>
                        {
                            dieAudio.Play();
                            body.sprite = scaredSprite;
                            body.transform.DOScale(0, dur * 2).SetEase(Ease.InBack);
                            body.DOColor(new Color(1,1,1,0),dur * 2).SetEase(Ease.InQuint);
                            // The win delay of dur*2+1 lets the 2*dur shrink and fade finish, with
                            // one extra second after it.
                            GameManager.WinGame(transform, dur * 2 + 1);
                        });
                }
            });    
        }
    }
}
