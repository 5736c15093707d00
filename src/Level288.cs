/*
 * Runs a coffee-making puzzle. Pressing the closed closet reveals the coffee, and pressing
 * cattleOff brings in cattleOn after two seconds; both are then dragged onto a Player-tagged
 * collider. The coffeeAdded and waterAdded flags let the two arrive in either order: the first
 * arrival only pulses a transform, and the second replaces cup with cupFull. Dragging cupFull onto
 * an Enemy-tagged collider flies it into the mouth, swaps the faces and spawns the win prefab.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class Level288 : MonoBehaviour
{
    public AudioClip closetSound, fillSound, drinkSound;
    public Transform mouth;
    public ButtonExtended closetClosed;
    public GameObject closetOpen;
    public TriggerEmitter coffee;
    public ButtonExtended cattleOff;
    public TriggerEmitter cattleOn;
    public GameObject cup;
    public TriggerEmitter cupFull;
    public GameObject faceSad, faceHappy;

    /// <summary>
    /// Each flag is set once by its drop handler and never cleared, so whichever handler runs
    /// second sees the other flag true and produces cupFull.
    /// </summary>
    bool coffeeAdded, waterAdded;

    void Start()
    {
        closetClosed.onPress.AddListener(() => 
        {
            closetSound.Play();
            closetClosed.gameObject.ReplaceWith(closetOpen);
            coffee.gameObject.SetActive(true);
        });

        coffee.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
        {
            // Making the coffee the last sibling draws it above the other UI elements while it is
            // dragged.
            coffee.transform.SetAsLastSibling();
        });

        coffee.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if(coll.CompareTag("Player"))
            {
                coffee.enabled = false;
                // Kills, without completing them, the tweens identified by the colliding
                // transform, such as an earlier pulse started with SetId(coll.transform), so a new
                // pulse does not stack on a running one.
                DOTween.Kill(coll.transform, false);

                coffeeAdded = true;
                fillSound.Play();
                coffee.GetComponent<DraggableItem>().enabled = false;
                coffee.transform.DOMove(cup.transform.position, 1f);
                coffee.transform.DOScale(0f, 1f);

                if(waterAdded)
                {
                    cup.ReplaceWith(cupFull.gameObject);
                    // Two 0.5 s yoyo loops scale up to 2 and back, one second in all.
                    cupFull.transform.DOScale(2f, 0.5f).SetLoops(2, LoopType.Yoyo).SetId(coll.transform);
                }else
                {
                    cup.transform.DOScale(2f, 0.5f).SetLoops(2, LoopType.Yoyo).SetId(coll.transform);
                }
            }
        });

        cattleOn.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if(coll.CompareTag("Player"))
            {
                cattleOn.enabled = false;
                DOTween.Kill(coll.transform, false);

                waterAdded = true;
                fillSound.Play();
                cattleOn.GetComponent<DraggableItem>().enabled = false;
                cattleOn.transform.DOMove(cup.transform.position, 1f);
                cattleOn.transform.DOScale(0f, 1f);

                if(coffeeAdded)
                {
                    cup.ReplaceWith(cupFull.gameObject);
                    cupFull.transform.DOScale(2f, 0.5f).SetLoops(2, LoopType.Yoyo).SetId(coll.transform);
                }else
                {
                    coll.transform.DOScale(2f, 0.5f).SetLoops(2, LoopType.Yoyo).SetId(coll.transform);
                }
            }
        });

        cupFull.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if(coll.CompareTag("Enemy"))
            {                
                // Stops the AudioSource on this object. The cup then shrinks into the mouth over
                // one second, and the faces change only after that tween completes.
                GetComponent<AudioSource>().Stop();
                cupFull.GetComponent<DraggableItem>().enabled = false;
                cupFull.transform.DOMove(mouth.position, 1f);
                cupFull.transform.DOScale(0f, 1f).OnComplete(() =>
                {
                    drinkSound.Play();
                    faceSad.ReplaceWith(faceHappy);

                    this.WaitAndDo(1f, ()=>
                    {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                });
                cupFull.enabled = false;
            }
        });

        cattleOff.onPress.AddListener(() => 
        {
            // Turning interactable off blocks repeat presses during the two-second wait before
            // cattleOn replaces cattleOff.
            cattleOff.interactable = false;
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            this.WaitAndDo(2f, ()=>
            {
                cattleOff.gameObject.ReplaceWith(cattleOn.gameObject);
            });
        });
    }

}
