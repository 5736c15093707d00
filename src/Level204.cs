/*
 * Plays one of two Animator states from the Go button: "anim2" if the hand has already touched
 * something, or "anim1" if it has not. Only the hand's first trigger counts. It hides the object
 * it touched, sets isBigged and shows handBigWait, and later triggers return early. Go stays
 * disabled after a press until Res turns it back on. The hit-sound, draw-order, Lose and Win
 * methods are not called anywhere in this code.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level204 : MonoBehaviour
{
    public AudioClip hitSound1, hitSound2, snapSound;
    public Button btnGo;
    public TriggerEmitter hand;
    public GameObject handBigWait;

    public Transform guyLeft;
    public Transform guyRight;
    private bool isBigged;
    // Start is called before the first frame update
    void Start()
    {
        btnGo.onClick.AddListener(() =>
        {
            // This blocks a second press while an animation is playing.
            btnGo.interactable = false;
            if (isBigged)
            {
                // The waiting pose of the large hand is hidden so that "anim2" can show its own
                // version.
                handBigWait.SetActive(false);
                GetComponent<Animator>().Play("anim2");
            }
            else
            {
                GetComponent<Animator>().Play("anim1");
            }
        });
        hand.OnTriggerEnter2d.AddListener(coll =>
        {
            if (isBigged)
            {
                return;
            }

            AudioManager.instance.Play(snapSound);
            coll.gameObject.SetActive(false);
            isBigged = true;
            handBigWait.SetActive(true);
        });
    }

    public void Res()
    {
        btnGo.interactable = true;
    }

    public void PlayHit1()
    {
        AudioManager.instance.Play(hitSound1);
    }

    public void PlayHit2()
    {
        AudioManager.instance.Play(hitSound2);
    }

    public void Guy1Front()
    {
        // Moves the guy one place later among its siblings, so that in UI draw order it is drawn
        // over the sibling that used to follow it.
        guyLeft.SetSiblingIndex(guyLeft.GetSiblingIndex() + 1);
    }

    public void Guy2Front()
    {
        guyRight.SetSiblingIndex(guyRight.GetSiblingIndex() + 1);
    }
    private void Lose()
    {

        Instantiate(GameManager.instance.wrongPrefab, transform); 
    }
    private void Win()
    {
        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
    }
}
