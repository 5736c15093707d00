/*
 * Controls the cat. Touching any trigger makes it eat the object, which scales the cat to 1.5 and
 * sets big. After that the button plays the jump state "anim2" instead of the fall state "anim1".
 * Either path turns off the collider and the button until Res turns them back on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level205_cat : MonoBehaviour
{
    public AudioClip fallSound, jumpSound, eatSound;
    public Button btn;
    private bool big;

    // Start is called before the first frame update
    void Start()
    {
        btn.onClick.AddListener(() =>
        {
            // With the collider off, the cat cannot eat anything more while an animation plays.
            GetComponent<BoxCollider2D>().enabled = false;
            btn.interactable = false;

            if (big) //jump
            {
                AudioManager.instance.Play(jumpSound);
                GetComponent<Animator>().Play("anim2");
                return;
            }

            //fall
            AudioManager.instance.Play(fallSound);
            GetComponent<Animator>().Play("anim1");

        });

        GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener(coll =>
        {
            big = true;
            coll.gameObject.SetActive(false);
            AudioManager.instance.Play(eatSound);
            transform.DOScale(1.5f, 0.5f).SetEase(Ease.OutBack);
        });
    }

    public void Res()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        btn.interactable = true;
    }

    public void Fail()
    {
        // The marker is placed under the parent rather than under the cat, so it does not take on
        // the cat's scale.
        Instantiate(GameManager.instance.wrongPrefab, transform.parent);
    }

    public void Win()
    {
        Instantiate(GameManager.instance.correctPrefab, transform.parent).WinOnDestroyed();
    }
}
