/*
 * Runs a sneak-past scene. A button turns a dog left or right while the cat is dragged through
 * trigger zones, and Update catches the cat if it is being dragged in the zone the dog faces.
 * Reaching the fish wins. Being caught plays a chase, shows the wrong effect and calls Res to put
 * the dog and cat back.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level191 : MonoBehaviour {
    public AudioClip blinkSound;
    public AudioClip eatSound;

    public Image dog;
    public Sprite dogRight;
    public Sprite dogLeft;

    public ButtonExtended lookButton;
    public TriggerEmitter cat;

    private bool lookingRight = true;
    private bool over;

    /// <summary>
    /// catZone is 0 inside zone1, 2 inside zone2, and 1 after leaving any trigger; Update compares
    /// it with the dog's direction.
    /// </summary>
    private int catZone = 2;
    private DraggableItem catDI;

    private Vector2[] pos = new Vector2[2];

    void Start () {
        catDI = cat.GetComponent<DraggableItem>();
        pos[0] = dog.transform.position;
        pos[1] = cat.transform.position;

        lookButton.onPress.AddListener(() => {
            if (!lookingRight) {
                lookingRight = true;
                dog.sprite = dogRight;
            } else {
                lookingRight = false;
                dog.sprite = dogLeft;
            }
            AudioManager.instance.Play(blinkSound);
        });

        catDI.DragStartedEvent.AddListener(() => {
            cat.GetComponent<AudioSource>().Play();
        });
        catDI.DragEndedEvent.AddListener(() => {
            cat.GetComponent<AudioSource>().Stop();
        });

        cat.OnTriggerEnter2d.AddListener((Collider2D coll) => {
            if (coll.name == "zone1") {
                catZone = 0;
            }
            if (coll.name == "zone2") {
                catZone = 2;
            }
            if (coll.name == "fish") {
                // Setting over stops Update from catching the cat while the fish is eaten.
                // OnPointerUp(null) is called before the cat's DraggableItem is disabled, so the
                // drag ends through its own pointer-up path.
                over = true;
                coll.transform.DOMove(cat.transform.GetChild(0).position, 0.5f);
                coll.transform.DOScale(0f, 0.5f).SetEase(Ease.InQuad);
                catDI.OnPointerUp(null);
                catDI.enabled = false;
                this.WaitAndDo(0.5f, () => { Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed(); });
                AudioManager.instance.Play(eatSound);
            }
        });

        cat.OnTriggerExit2d.AddListener((Collider2D coll) => {
            catZone = 1;
        });
	}

    private void Res() {
        dog.DOKill();
        dog.transform.position = pos[0];
        cat.transform.position = pos[1];
        catDI.OnPointerUp(null);
        catDI.enabled = true;
        lookingRight = true;
        dog.sprite = dogRight;
        over = false;
    }

    void Update () {
        if (over)
            return;

        // Example: with the dog facing right, dragging the cat while it is in zone2 triggers the
        // catch, and turning the dog left makes zone1 the unsafe one instead. A cat resting in a
        // watched zone without being dragged is not caught.
        if (lookingRight && catZone == 2 || !lookingRight && catZone == 0) {
            if (catDI.dragging) {
                over = true;
                catDI.OnPointerUp(null);
                catDI.enabled = false;
                dog.GetComponent<AudioSource>().Play();
                dog.transform.DOMove(cat.transform.position, 0.5f).SetId(dog).OnComplete(() => {
                    dog.GetComponent<AudioSource>().Stop();
                    Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res);
                });
            }
        }
	}
}
