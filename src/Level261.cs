/*
 * Plays the anger sound, then reacts only to the first trigger contact on paint, with over
 * blocking later contacts. That contact fades barRed to transparent over one second, then swaps
 * the bad monster for the good one and wins 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Level261 : MonoBehaviour
{

    public AudioClip angerSound;
    public AudioClip happySound;
    public GameObject monsterBad;
    public GameObject monsterGood;
    public Image barRed;
    public TriggerEmitter paint;


    private bool over;


    void Start()
    {
        angerSound.Play();
        paint.OnTriggerEnter2d.AddListener(coll =>
        {
            if (over) return;
            over = true;

            barRed.DOColor(new Color(1f, 1f, 1f, 0f), 1f).OnComplete(() =>
            {
                happySound.Play();
                monsterBad.ReplaceWith(monsterGood);

                this.WaitAndDo(1.5f, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            });
        });
    }

    
}
