/*
 * Drives a farm puzzle with three draggable items: hay fed to the cow makes the poop appear, the
 * bucket filled at the lake waters the flower, and the poop fertilizes the flower. Two flags
 * shared by the bucket and poop handlers record watering and fertilizing, so either can happen
 * first, and whichever lands second triggers the win with the happy flower and woman. When a drag
 * starts, the item moves to the end of its sibling list so it draws on top.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class Level281 : MonoBehaviour
{
    public AudioClip suSes;
    public AudioClip kovaSes;
    public AudioClip inekSes;
    public AudioClip gubreSes;
    public AudioClip winSes;
    public float animSpeed = 0.5f;

    public TriggerEmitter hay;
    public TriggerEmitter bucket;
    private Image bucketI;
    public Sprite bucketFullSprite;
    public Sprite bucketEmptySprite;
    public TriggerEmitter poop;

    public GameObject cowNormal;
    public GameObject cowEating;
    public GameObject flowerSad;
    public GameObject flowerHappy;
    public GameObject womanSad;
    public GameObject womanHappy;

    /// <summary>
    /// Set by the bucket handler and read by the poop handler; flowerFertilized works the other way
    /// round.
    /// </summary>
    private bool flowerWatered;
    private bool flowerFertilized;

    private void Start() {
        bucketI = bucket.GetComponent<Image>();

        hay.OnTriggerEnter2d.AddListener(delegate(Collider2D coll) {
            if(coll.name == "cow") {
                inekSes.Play();
                hay.enabled = false;
                hay.transform.DOScale(0,animSpeed).SetEase(Ease.InBack).OnComplete(() => {
                    hay.gameObject.SetActive(false);
                });

                coll.gameObject.ReplaceWith(cowEating);

                this.WaitAndDo(1,delegate {
                    gubreSes.Play();
                    // The poop is activated here and grows from scale 0 to its own scale.
                    poop.gameObject.SetActive(true);
                    poop.transform.DOScale(0,animSpeed).From().SetEase(Ease.OutBack);
                });
            }
        });

        bucket.OnTriggerEnter2d.AddListener(delegate(Collider2D coll) {
            if(coll.name == "lake") {
                suSes.Play();
                coll.gameObject.SetActive(false);
                bucketI.sprite = bucketFullSprite;
                // Pulses the bucket to scale 2 and back once, using two Yoyo loops that each take
                // half the animation time.
                bucket.transform.DOScale(2,animSpeed/2).SetEase(Ease.OutQuad).SetLoops(2,LoopType.Yoyo);
            }
            else if(coll.name == "flower" && bucketI.sprite == bucketFullSprite) {
                kovaSes.Play();
                bucket.enabled = false;
                // The bucket shrinks to zero scale but stays active.
                bucket.transform.DOScale(0,animSpeed).SetEase(Ease.InBack);

                flowerWatered = true;
                bucketI.sprite = bucketEmptySprite;

                if(flowerFertilized) {
                    winSes.Play();
                    flowerSad.ReplaceWith(flowerHappy);
                    flowerHappy.transform.DOScale(.5f,animSpeed).From().SetEase(Ease.OutBack);
                    womanSad.ReplaceWith(womanHappy);

                    this.WaitAndDo(1,delegate {
                        Instantiate(GameManager.instance.correctPrefab,transform).WinOnDestroyed();
                    });
                }
                else {
                    // While the flower is not yet fertilized, the sad flower only bounces up from
                    // half scale to acknowledge the watering.
                    flowerSad.transform.DOScale(.5f,animSpeed).From().SetEase(Ease.OutBack);
                }
            }
        });

        poop.OnTriggerEnter2d.AddListener(delegate(Collider2D coll) {
            if(coll.name == "flower") {
                poop.enabled = false;
                flowerFertilized = true;
                // This is the same win path as in the bucket handler, mirrored for the case where
                // watering happened first.
                if(flowerWatered) {
                    winSes.Play();
                    flowerSad.ReplaceWith(flowerHappy);
                    flowerHappy.transform.DOScale(.5f,animSpeed).From().SetEase(Ease.OutBack);
                    womanSad.ReplaceWith(womanHappy);

                    this.WaitAndDo(1,delegate {
                        Instantiate(GameManager.instance.correctPrefab,transform).WinOnDestroyed();
                    });
                }
                else {
                    flowerSad.transform.DOScale(.5f,animSpeed).From().SetEase(Ease.OutBack);
                }
                poop.transform.DOScale(0,animSpeed).SetEase(Ease.InBack).OnComplete(() => {
                    poop.gameObject.SetActive(false);
                });
            }
        });

        // Moving to the last sibling makes the dragged item render above the rest of the UI.
        bucket.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() => bucket.transform.SetAsLastSibling());
        hay.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() => hay.transform.SetAsLastSibling());
        poop.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() => poop.transform.SetAsLastSibling());
    }
}
