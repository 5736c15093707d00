/*
 * Runs a dodge against a troll. A Player-tagged collider entering the hero's trigger starts a
 * strike that lands two seconds later. If the hero is still inside at that moment, its drag is
 * cancelled and a wrong mark resets the level when destroyed. If it got out, the dodge counts, and
 * the second dodge wins. isTrollHitting keeps one strike in flight, and isHeroSafe, set by the
 * enter and exit listeners, decides each strike.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class Level296 : MonoBehaviour
{
    public AudioClip hit1Sound, hit2Sound;

    public GameObject bridge;

    public Image trollImg;
    public Sprite[] trollSprites;
    public TriggerEmitter hero;

    public GameObject crack;
    public GameObject fallingTroll;
    Vector2 heroStartPos;

    bool isTrollHitting = false;
    /// <summary>
    /// Dodges so far. A hit resets it to 0, so two dodges are needed with no hit between them.
    /// </summary>
    int count = 0;

    void Start()
    {
        heroStartPos = hero.GetComponent<RectTransform>().anchoredPosition;
        DraggableItem heroDI = hero.GetComponent<DraggableItem>();

        hero.OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.CompareTag("Player"))
            {
                // Set before the isTrollHitting check, so entering during a strike already in
                // flight still makes that strike land.
                isHeroSafe = false;
                if (isTrollHitting)
                    return;

                isTrollHitting = true;
                isHeroSafe = false;

                trollImg.sprite = trollSprites[1];
                // Sprite 1 is the wind-up shown during these two seconds, and sprite 2 is the
                // strike.
                this.WaitAndDo(2, () =>
                {
                    trollImg.sprite = trollSprites[2];
                    if (!isHeroSafe)
                    {
                        heroDI.dragging = false;
                        heroDI.OnPointerUp(null);

                        Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() =>
                        {
                            hero.GetComponent<RectTransform>().anchoredPosition = heroStartPos;
                            heroDI.enabled = true;
                            isHeroSafe = true;

                            trollImg.sprite = trollSprites[0];
                            isTrollHitting = false;

                            count = 0;
                            crack.SetActive(false);
                        });
                    }
                    else
                    {
                        // Example: the first dodge makes count 1 and lets the troll strike again
                        // after 0.5 s; the second makes it 2 and ends the level.
                        count++;
                        if(count == 2)
                        {
                            heroDI.Disable();
                            crack.SetActive(false);

                            hit2Sound.Play();

                            this.WaitAndDo(.5f, () =>
                            {
                                trollImg.gameObject.ReplaceWith(fallingTroll);
                                bridge.SetActive(false);

                                this.WaitAndDo(2.5f, () =>
                                {
                                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                                });
                            });
                        }
                        else
                        {
                            hit1Sound.Play();

                            this.WaitAndDo(.5f, () =>
                            {
                                // Cleared only here, half a second after the strike, so an entry
                                // during that pause starts no new strike.
                                isTrollHitting = false;
                                crack.SetActive(true);
                                
                                trollImg.sprite = trollSprites[0];
                            });
                        }
                    }
                });
            }
        });
        hero.OnTriggerExit2d.AddListener((coll) =>
        {
            if (coll.CompareTag("Player"))
            {
                isHeroSafe = true;
            }
        });

        // The hero's AudioSource plays while it is dragged and stops when the drag ends.
        heroDI.DragStartedEvent.AddListener(() =>
        {
            heroDI.GetComponent<AudioSource>().Play();
        });
        heroDI.DragEndedEvent.AddListener(() =>
        {
            heroDI.GetComponent<AudioSource>().Stop();
        });
    }

    /// <summary>
    /// Starts true, and is false while a Player collider is inside the hero's trigger.
    /// </summary>
    bool isHeroSafe = true;
}
