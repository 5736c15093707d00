/*
 * While the metal detector is dragged it flashes a sign at random moments, whatever its position.
 * The hole wins when a Player-tagged collider enters the hole trigger after the Enemy-tagged
 * collider has left it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level218 : MonoBehaviour
{

    public AudioClip showelSound;

    public DraggableItem metalDetector;
    public GameObject metalSign;

    public TriggerEmitter holeCollider;
    public GameObject hole;

    /// <summary>
    /// Set when the Enemy-tagged collider leaves the hole trigger and cleared when it comes back
    /// in.
    /// </summary>
    bool isRockMoved;

    void Start()
    {

        StartCoroutine(FalseSignal());

        holeCollider.OnTriggerEnter2d.AddListener(coll =>
        {
            if (coll.CompareTag("Enemy"))
            {
                isRockMoved = false;
            }
            else if (coll.CompareTag("Player"))
            {
                // The hole shows once dug, so digging there again wins nothing more.
                if (isRockMoved && !hole.activeSelf)
                {
                    hole.SetActive(true);
                    Success();
                }
            }
        });
        holeCollider.OnTriggerExit2d.AddListener(coll =>
        {
            if (coll.CompareTag("Enemy"))
            {
                isRockMoved = true;
            }
        });
    }

    /// <summary>
    /// Runs for the object's lifetime. Every 0.5 to 2.5 s, if the detector is being dragged, it
    /// shows the sign for half a second.
    /// </summary>
    IEnumerator FalseSignal()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(0.5f, 2.5f));
            if (metalDetector.dragging)
            {
                metalSign.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                metalSign.SetActive(false);
            }
        }
    }

    void Success()
    {
        AudioManager.instance.Play(showelSound);
        this.WaitAndDo(1f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
