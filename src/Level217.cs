/*
 * A cat-and-mouse level. The box counts as on the cat while a Player-tagged collider overlaps its
 * trigger. When the cheese sits below refPoint, isn't being dragged and the box is on the cat, the
 * mouse runs to the cheese, waits, sends the cheese back to its start and returns. Lifting the box
 * while the mouse is out calls Catch, which moves the cat to the mouse and wins.
 */
using DG.Tweening;
using UnityEngine;

public class Level217 : MonoBehaviour
{

    public AudioClip catSound, mouseOutSound, catSlideSound;

    public TriggerEmitter box;
    public GameObject cat;
    public GameObject mouse;

    public DraggableItem cheese;
    public Transform refPoint;

    Vector3 mouseStartPos;
    Vector3 cheeseStartPos;

    /// <summary>
    /// True only while the Player-tagged collider is inside the box trigger.
    /// </summary>
    bool isBoxOnCat;

    void Start()
    {
        mouseStartPos = mouse.transform.position;
        cheeseStartPos = cheese.transform.position;

        box.OnTriggerEnter2d.AddListener(coll =>
        {
            if (coll.CompareTag("Player"))
            {
                isBoxOnCat = true;
            }
        });
        box.OnTriggerExit2d.AddListener(coll =>
        {
            if (coll.CompareTag("Player"))
            {
                isBoxOnCat = false;
                // Lifting the box catches only while the mouse is out; otherwise it just clears
                // the flag.
                if (mouse.activeSelf)
                    Catch();
            }
        });

        AudioManager.instance.Play(catSound);
    }

    void Update()
    {
        // Checked every frame; MouseOut ignores calls while a run is already going.
        if (cheese.transform.position.y < refPoint.position.y && !cheese.dragging && isBoxOnCat)
        {
            MouseOut();
        }
    }

    void MouseOut()
    {
        // The mouse stays active for the whole run and hides at its end, so only one run starts at
        // a time.
        if (mouse.activeSelf)
            return;

        mouse.SetActive(true);

        Sequence seq = DOTween.Sequence().SetId("seq");
        seq.Append(mouse.transform.DOMove(cheese.transform.position, 1f));
        seq.AppendInterval(2f);
        seq.AppendCallback(() =>
        {
            cheese.gameObject.SetActive(false);
            cheese.transform.position = cheeseStartPos;
            cheese.gameObject.SetActive(true);
        });
        seq.Append(mouse.transform.DOMove(mouseStartPos, 1f));
        seq.AppendCallback(() =>
        {
            mouse.SetActive(false);
        });

        AudioManager.instance.Play(mouseOutSound);
    }

    void Catch()
    {
        // Stops the mouse where it is, so the cat heads for its current position.
        DOTween.Kill("seq");
        // Clearing the listeners keeps later box moves from catching a second time.
        box.OnTriggerEnter2d.RemoveAllListeners();
        box.OnTriggerExit2d.RemoveAllListeners();

        cat.transform.DOMove(mouse.transform.position, 1f).SetId("seq");
        Success();
        AudioManager.instance.Play(catSlideSound);
    }

    void Success()
    {
        this.WaitAndDo(1f, () =>
        {
            AudioManager.instance.Play(catSound);
        });
        this.WaitAndDo(1f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
