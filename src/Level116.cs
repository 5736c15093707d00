/*
 * Runs a level with four draggable pieces, each hiding its first child while held. The ket piece
 * snaps onto ketOnTaht when a Player-tagged collider is in its trigger, and the anvil tracks
 * contact with an Enemy-tagged collider. Releasing the anvil while both hold plays the animation,
 * drops the anvil and wins three seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class Level116 : MonoBehaviour
{
    public DraggableItem brid;
    public DraggableItem epıl;

    public DraggableItem ket;
    public Image ketImage;
    public DraggableItem anvil;

    public GameObject ketOnTaht;

    public Transform anvilFallPos;

    /// <summary>
    /// Set by the ket trigger's enter and cleared on its exit. It gates both the ket snap on
    /// release and the anvil win.
    /// </summary>
    bool ketSnapped = false;
    bool anvilTouch = false;

    void Start()
    {
        var ketTrigger = ket.GetComponent<TriggerEmitter>();
        ketTrigger.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if (coll.CompareTag("Player"))
            {
                AudioManager.PlaySnap();
                ketSnapped = true;
            }
        });
        ketTrigger.OnTriggerExit2d.AddListener((Collider2D coll) =>
        {
            if (coll.CompareTag("Player"))
            {
                // Leaving the trigger puts the image back on its own piece, undoing the pinning
                // done in LateUpdate.
                ketImage.transform.localPosition = Vector3.zero;
                ketSnapped = false;
            }
        });
        // Registered before the child-showing listener below, so on release the ket snaps into
        // place first and its child is shown afterwards.
        ket.DragEndedEvent.AddListener(() =>
        {
            if (ketSnapped == true)
            {
                ket.transform.position = ketOnTaht.transform.position;
                ketImage.transform.localPosition = Vector3.zero;
            }
        });

        var anvilTrigger = anvil.GetComponent<TriggerEmitter>();
        anvilTrigger.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if (coll.CompareTag("Enemy"))
            {
                anvilTouch = true;
            }
        });
        anvilTrigger.OnTriggerExit2d.AddListener((Collider2D coll) =>
        {
            if (coll.CompareTag("Enemy"))
            {
                anvilTouch = false;
            }
        });

        brid.DragStartedEvent.AddListener(() =>
        {
            brid.transform.GetChild(0).gameObject.SetActive(false);
        });
        brid.DragEndedEvent.AddListener(() =>
        {
            brid.transform.GetChild(0).gameObject.SetActive(true);
        });

        epıl.DragStartedEvent.AddListener(() =>
        {
            epıl.transform.GetChild(0).gameObject.SetActive(false);
        });
        epıl.DragEndedEvent.AddListener(() =>
        {
            epıl.transform.GetChild(0).gameObject.SetActive(true);
        });

        ket.DragStartedEvent.AddListener(() =>
        {
            ket.transform.GetChild(0).gameObject.SetActive(false);
        });
        ket.DragEndedEvent.AddListener(() =>
        {
            ket.transform.GetChild(0).gameObject.SetActive(true);
        });

        anvil.DragStartedEvent.AddListener(() =>
        {
            anvil.transform.GetChild(0).gameObject.SetActive(false);
        });
        anvil.DragEndedEvent.AddListener(() =>
        {
            anvil.transform.GetChild(0).gameObject.SetActive(true);
        });

        // UnityEvent listeners run in the order added, so on a win the child shown by the previous
        // listener is hidden again here.
        anvil.DragEndedEvent.AddListener(() =>
        {
            if (ketSnapped == true && anvilTouch == true)
            {
                GetComponent<Animator>().Play("anim");
                anvil.transform.GetChild(0).gameObject.SetActive(false);
                // Turning dragging off stops the anvil from being picked up during its one-second
                // fall and the three-second wait.
                anvil.GetComponent<DraggableItem>().enabled = false;
                anvil.transform.DOMove(anvilFallPos.position, 1f).SetEase(Ease.InCirc);
                this.WaitAndDo(3f, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            }
        });
    }

    /// <summary>
    /// While snapped, the image stays on ketOnTaht every frame even if the ket piece itself is
    /// dragged away, until the trigger exit releases it.
    /// </summary>
    void LateUpdate()
    {
        if (ketSnapped == true)
        {
            ketImage.transform.position = ketOnTaht.transform.position;
        }
    }
}
