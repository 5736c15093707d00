/*
 * Wins when the hat has been swiped and nothing is left overlapping the sun; then every
 * DraggableItem in the scene is disabled and "anim" plays. PlaySound, CreateFire and Win are
 * public and are not called from this class.
 */
using UnityEngine;
using DG.Tweening;

public class Level264 : MonoBehaviour
{

    public AudioClip laughSound;
    public AudioClip hatSound;
    public AudioClip lightSound;
    public GameObject fire;
    public Transform mouth;
    public TriggerEmitter sun;
    public SwipeableItem hatTrig;
    public Transform[] hat;
    public Transform hatFinalPos;
    public DraggableItem[] clouds;
    public GameObject smoke;


    /// <summary>
    /// Number of colliders currently inside the sun trigger; for example, two clouds over it give
    /// 2, and it drops to 0 only after both have left.
    /// </summary>
    private int sunTouches;
    private bool hatSwiped;


    void Start()
    {
        sun.OnTriggerEnter2d.AddListener(coll => {
            sunTouches += 1;
        });
        sun.OnTriggerExit2d.AddListener(coll => {
            sunTouches -= 1;
            // Checked only on exit, because an entry can never meet the zero-overlap rule.
            CheckWin();
        });

        hatTrig.onSwiped.AddListener(() =>
        {
            if (hatSwiped) return;

            hatSound.Play();
            hatSwiped = true;
            hatTrig.enabled = false;

            foreach (var item in hat)
            {
                item.DOMove(hatFinalPos.position, 1f);
                item.DORotate(hatFinalPos.localRotation.eulerAngles, 1f, RotateMode.Fast);
            }

            // Also checked here, because the sun may already be clear when the swipe happens.
            CheckWin();
        });
    }

    private void CheckWin()
    {
        if (hatSwiped && sunTouches == 0)
        {
            foreach (var item in FindObjectsOfType<DraggableItem>())
            {
                item.enabled = false;
            }

            GetComponent<Animator>().Play("anim");
        }
    }

    public void PlaySound()
    {
        lightSound.Play();
    }

    public void CreateFire()
    {
        fire.SetActive(true);
        smoke.SetActive(false);
    }

    public void Win()
    {
        laughSound.Play();
        // A negative y scale flips the mouth vertically.
        mouth.localScale = new Vector3(1.5f, -1.5f, 1f);

        this.WaitAndDo(1f, () => {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
