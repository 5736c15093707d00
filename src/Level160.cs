/*
 * Runs a level where two circle objects ride along with the anchors circle1Pos and circle2Pos
 * until the player drags each onto a collider tagged "Player". Start saves each entry in items'
 * start position and tweens it back there after any drag, then wires the drag and trigger events
 * of both circles. The circleNFollowCar flags are shared by those handlers and LateUpdate: a drag
 * clears them so the pointer owns the circle, a release sets them again, and a snap clears them
 * for good. When the second circle snaps, the scene switches to its happy state and the success
 * prefab follows.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Level160 : MonoBehaviour
{
    public AudioClip crySound;
    public AudioClip smileSound;
    public DraggableItem[] items;
    public Transform circle1Pos;
    public Transform circle2Pos;
    public TriggerEmitter circle1;
    public TriggerEmitter circle2;
    /// <summary>
    /// While true, LateUpdate pins the matching circle to circle1Pos or circle2Pos every frame.
    /// </summary>
    bool circle1FollowCar = true;
    bool circle2FollowCar = true;
    /// <summary>
    /// Set once a circle snaps; each snap handler checks the other circle's flag, so the win
    /// sequence runs from whichever circle snaps second.
    /// </summary>
    bool circle1Snapped;
    bool circle2Snapped;


    public Image bebe;
    public GameObject gozYasi;
    public Sprite bebeHappy;

    public Transform baba;

    /// <summary>
    /// Start positions of items, indexed like items, used as tween targets when a drag ends.
    /// </summary>
    Vector2[] itemPoses;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<AudioSource>().Play();
        itemPoses = new Vector2[items.Length];

        for (int i = 0; i < items.Length; i++)
        {
            itemPoses[i] = items[i].transform.position;

            // Per-iteration copies, so each lambda captures its own index and item instead of the
            // shared loop variable.
            var curInd = i;
            var curItem = items[i];

            curItem.DragStartedEvent.AddListener(() =>
            {
                // Kills the return tween tagged with this item by SetId below, so a drag that
                // starts mid-return isn't pulled back by the tween.
                DOTween.Kill(curItem);
            });

            curItem.DragEndedEvent.AddListener(() =>
            {
                curItem.transform.DOMove(itemPoses[curInd], 1f).SetId(curItem);

            });

        }

        // Clearing the follow flag keeps LateUpdate from overwriting the position the pointer sets
        // during the drag.
        circle1.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
        {
            circle1FollowCar = false;
        });

        circle1.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
        {
            circle1FollowCar = true;
        });

        circle2.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
        {
            circle2FollowCar = false;
        });

        circle2.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
        {
            circle2FollowCar = true;
        });

        circle1.OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.CompareTag("Player"))
            {
                AudioManager.PlaySnap();
                // Turning off the hit collider keeps this same collider from producing another
                // snap.
                coll.GetComponent<BoxCollider2D>().enabled = false;
                circle1.transform.position = coll.transform.position;
                // With dragging off and circle1FollowCar false, nothing moves the circle away from
                // the snap point afterwards.
                circle1.GetComponent<DraggableItem>().enabled = false;
                circle1Snapped = true;
                circle1FollowCar = false;

                if (circle2Snapped)
                {
                    baba.rotation = Quaternion.Euler(0, 0, 180);
                    bebe.sprite = bebeHappy;
                    GetComponent<AudioSource>().Stop();
                    AudioManager.instance.Play(smileSound);
                    gozYasi.SetActive(false);
                    // The success prefab appears one second after the happy state is shown, and
                    // WinOnDestroyed is called on the new instance.
                    this.WaitAndDo(1f, () =>
                    {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                        

                    });
                }

            }
        });



        circle2.OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.CompareTag("Player"))
            {
                AudioManager.PlaySnap();
                coll.GetComponent<BoxCollider2D>().enabled = false;
                circle2.transform.position = coll.transform.position;
                circle2.GetComponent<DraggableItem>().enabled = false;
                circle2Snapped = true;
                circle2FollowCar = false;

                if (circle1Snapped)
                {
                    baba.rotation = Quaternion.Euler(0, 0, 180);
                    bebe.sprite = bebeHappy;
                    GetComponent<AudioSource>().Stop();
                    AudioManager.instance.Play(smileSound);
                    gozYasi.SetActive(false);
                    this.WaitAndDo(1f, () =>
                    {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();

                    });
                }
            }
        });

    }

    /// <summary>
    /// Runs after every Update, so the circles take the anchors' positions after the anchors have
    /// moved this frame.
    /// </summary>
    private void LateUpdate()
    {
        if (circle1FollowCar)
        {
            circle1.transform.position = circle1Pos.position;
        }

        if (circle2FollowCar)
        {
            circle2.transform.position = circle2Pos.position;
        }
    }
}
