/*
 * Draggable items glide back to their start positions whenever a drag ends. Bom, triggered through
 * the balloon, runs a one-time win sequence in one-second steps: the balloon pops, the boy smiles,
 * a heart appears, and then the correct mark shows.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level40 : MonoBehaviour
{
    public DraggableItem[] items;
    public Vector2[] itemsStartPoses;

    public Image boy;
    public Sprite smile;

    public GameObject heart;
    public Image balon;
    public Sprite bomImage;

    void Start()
    {
        // Replaces any positions set in the Inspector with the items' world positions at start.
        itemsStartPoses = new Vector2[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            itemsStartPoses[i] = items[i].transform.position;
            // Copied on each iteration because the lambdas capture variables, and i is shared by
            // the whole for loop.
            DraggableItem curItem = items[i];
            Vector2 curItemPos = itemsStartPoses[i];
            curItem.DragStartedEvent.AddListener(() =>
            {
                DOTween.Kill(curItem);
            });
            curItem.DragEndedEvent.AddListener(() =>
            {
                DOTween.Kill(curItem);
                // Moves at 100 units per second. The item is the tween id, so
                // DOTween.Kill(curItem) cancels a return still running when the item is grabbed
                // again.
                curItem.transform.DOMove(curItemPos, 100).SetSpeedBased().SetId(curItem);
            });
        }
    }
    bool over = false;
    public void Bom()
    {
        // Later calls return here, so the sequence runs only once.
        if (over) return;
        over = true;
        balon.sprite = bomImage;
        GetComponent<AudioSource>().Play();
        this.WaitAndDo(1, () =>
        {
            boy.GetComponent<AudioSource>().Play();
            boy.sprite = smile;
            boy.transform.GetChild(0).gameObject.SetActive(false);
            this.WaitAndDo(1, () =>
            {
                heart.SetActive(true);
                this.WaitAndDo(1, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform).OnDestroyed(() =>
                    {
                        GameManager.instance.LevelPassed();
                    });
                });
            });
        });
    }
}
