/*
 * Runs a dragon puzzle driven by four flags shared across trigger callbacks. When the hero enters
 * a Player-tagged collider, the dragon opens its mouth and two seconds later does one of two
 * things. If the lake is resting on an Enemy-tagged collider, the dragon swallows it and the level
 * is won; otherwise it breathes fire. If the fire finishes growing while the hero is still inside
 * the collider, a wrong prefab appears, and its destruction resets the hero, fire and dragon.
 * isDragonFiring keeps only one fire sequence running at a time.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level291 : MonoBehaviour
{
    public AudioClip dragonOpenMuhtSound, fireSound, smokeSound;
    public RectTransform dragon;
    public Image dragonImg;
    public Sprite[] dragonSprites;
    public TriggerEmitter hero, lake;
    public Transform fire;
    public GameObject[] smokes;
    public Transform dragonMouth;
    /// <summary>
    /// Cleared on each Player entry and set again on exit, so it tells whether the hero is in the
    /// danger zone at the moment the fire tween completes.
    /// </summary>
    bool isHeroSafe = true;
    Vector2 heroStartPos;
    bool isDragonFiring;
    bool isLakeOnDragon;

    void Start()
    {
        // Saved so the wrong-answer reset can put the hero back where the level started.
        heroStartPos = hero.GetComponent<RectTransform>().anchoredPosition;
        DraggableItem heroDI = hero.GetComponent<DraggableItem>();

        // Makes the dragon bob endlessly, 35 units up and back relative to its position; the
        // string id lets the winning branch kill this tween by name.
        dragon.DOAnchorPosY(35f, .5f).SetRelative().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad).SetId("dragon");

        hero.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if(coll.CompareTag("Player"))
            {
                isHeroSafe = false;
                if(isDragonFiring)
                {
                    // A re-entry during a running sequence only updates isHeroSafe, which the
                    // running sequence reads later.
                    return;
                }

                isDragonFiring = true;
                dragonOpenMuhtSound.Play();
                dragonImg.sprite = dragonSprites[1];
                
                this.WaitAndDo(2f, () => 
                {                    
                    // Checked only after the two-second delay, so the lake can still be dragged
                    // onto the dragon after the hero has opened its mouth.
                    if(isLakeOnDragon)
                    {
                        AudioManager.instance.Stop(dragonOpenMuhtSound);
                        lake.GetComponent<DraggableItem>().enabled = false;
                        DOTween.Kill("dragon", false);
                        lake.transform.DOMove(dragonMouth.position, 1f);
                        lake.transform.DOScale(0f, 1f).OnComplete(()=>
                        {
                            smokeSound.Play();
                            dragonImg.sprite = dragonSprites[0];                            
                            foreach(GameObject smoke in smokes)
                            {
                                smoke.SetActive(true);
                            }

                            this.WaitAndDo(1f, ()=>
                            {
                                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                            });
                        });
                    }
                    else
                    {
                        fireSound.Play();
                        fire.DOScale(1.25f, .5f).SetEase(Ease.OutBack).OnComplete(()=>
                        {
                            if(!isHeroSafe)
                            {
                                // Ends the current drag so the hero stops following the pointer
                                // before being reset.
                                heroDI.dragging = false;
                                heroDI.OnPointerUp(null);
                                Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(()=>
                                {
                                    hero.GetComponent<RectTransform>().anchoredPosition = heroStartPos;     
                                    heroDI.enabled = true;    
                                    isHeroSafe = true;
                                    // Resetting the fire to zero scale and clearing isDragonFiring
                                    // lets the next entry start a fresh sequence.
                                    fire.localScale = Vector3.zero;
                                    isDragonFiring = false;   
                                    dragonImg.sprite = dragonSprites[0];                                
                                });
                            }
                            else
                            {
                                // Example: the hero enters at 0 s and leaves at 1 s. The fire
                                // starts at 2 s and finishes growing at 2.5 s with isHeroSafe
                                // true, so it shrinks over 0.3 s and the dragon closes its mouth.
                                fire.DOScale(0f, .3f).SetEase(Ease.Linear).OnComplete(()=>
                                {
                                    isDragonFiring = false;   
                                    dragonImg.sprite = dragonSprites[0];                                    
                                });         
                            }             
                        });
                    }                                
                });
            }
        });

        hero.OnTriggerExit2d.AddListener((Collider2D coll) =>
        {
            if(coll.CompareTag("Player"))
            {
                isHeroSafe = true;
            }
        });

        lake.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if(coll.CompareTag("Enemy"))
            {
                isLakeOnDragon = true;
            }
        });

        lake.OnTriggerExit2d.AddListener((Collider2D coll) =>
        {
            if(coll.CompareTag("Enemy"))
            {
                isLakeOnDragon = false;
            }
        });

        lake.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
        {
            // Making the lake the last sibling draws it above the rest of the UI while it is
            // dragged.
            lake.transform.SetAsLastSibling();
        });

        heroDI.DragStartedEvent.AddListener(()=>
        {
            heroDI.GetComponent<AudioSource>().Play();
        });

        heroDI.DragEndedEvent.AddListener(()=>
        {
            heroDI.GetComponent<AudioSource>().Stop();
        });
    }
    
}
