/*
 * Runs a level with a draggable hamburger and broccoli near Timmy's mouth, and each item tweens
 * back to its start position when released. Each frame, Update shows the happy sprite while the
 * hamburger is within distanceToOpenMouth of mouthPos. A hamburger within distanceToEat while
 * hamActive spawns the wrong prefab and drops the drag. Broccoli within distanceToEat while the
 * happy sprite shows ends the level: the sprite turns angry, the broccoli shrinks into the mouth,
 * and the success prefab appears 1.5 seconds later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level164 : MonoBehaviour
{
    public AudioClip yeySound;
    public AudioClip angrySound;
    public float distanceToOpenMouth = 100;
    public float distanceToEat = 25;
    public RectTransform mouthPos;
    public Image timmy;
    public Sprite timmyThinking;
    public Sprite timmyAngry;
    public Sprite timmyHappy;
    Vector2 hamPos = Vector2.zero;
    Vector2 broPos = Vector2.zero;
    public RectTransform hamburger;
    public RectTransform brokoli;

    /// <summary>
    /// False while the hamburger tweens home after a release, so passing near the mouth on the way
    /// back doesn't count; the tween's OnComplete and a new drag set it true again.
    /// </summary>
    bool hamActive = true;
    bool over;
    // Start is called before the first frame update
    void Start()
    {
        // World positions from transform.position, used as the DOMove targets for the return
        // tweens.
        hamPos = hamburger.transform.position;
        broPos = brokoli.transform.position;

        hamburger.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
        {
            DOTween.Kill(hamburger);
            hamActive = true;
        });

        brokoli.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
        {
            DOTween.Kill(brokoli);
        });

        hamburger.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
        {
            hamburger.transform.DOMove(hamPos, 1f).SetId(hamburger).OnComplete(() =>
            {
                hamActive = true;
            });

            hamActive = false;
        });

        brokoli.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
        {
            brokoli.transform.DOMove(broPos, 1f).SetId(brokoli);
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (over)
        {
            return;
        }

        if (Vector2.Distance(mouthPos.anchoredPosition, hamburger.anchoredPosition) < distanceToOpenMouth)
        {
            // Plays yeySound only on the change into the happy sprite, not on every frame.
            if (timmy.sprite != timmyHappy)
            {
                AudioManager.instance.Play(yeySound);
                timmy.sprite = timmyHappy;
            }
        }
        else
        {
            timmy.sprite = timmyThinking;
        }

        if (hamActive && Vector2.Distance(mouthPos.anchoredPosition, hamburger.anchoredPosition) < distanceToEat)
        {
            Instantiate(GameManager.instance.wrongPrefab, transform);
            // Calls OnPointerUp with a null event to drop the hamburger from code.
            hamburger.GetComponent<DraggableItem>().OnPointerUp(null);
        }

        // Requires the happy sprite, so the hamburger must also be within distanceToOpenMouth at
        // that moment.
        if (Vector2.Distance(mouthPos.anchoredPosition, brokoli.anchoredPosition) < distanceToEat && timmy.sprite == timmyHappy)
        {
            over = true;
            timmy.sprite = timmyAngry;
            AudioManager.instance.Play(angrySound);
            brokoli.GetComponent<DraggableItem>().enabled = false;
            brokoli.DOMove(mouthPos.position, 1f);
            brokoli.DOScale(0, 1);
            this.WaitAndDo(1.5f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();

            });
            hamburger.GetComponent<DraggableItem>().OnPointerUp(null);
            hamburger.GetComponent<DraggableItem>().enabled = false;


        }
    }
}
