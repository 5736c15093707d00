/*
 * Runs a puzzle with two draggable items, top1 and top3. Each touch on a Player-tagged collider
 * adds to that item's count and grows it. After each drag ends, the item tweens back to its start
 * point over 0.5 seconds, with dragging disabled until it arrives. Check wins when top1 has
 * exactly 2 hits and top3 exactly 4. If either goes over, it shows the wrong prefab and resets
 * both counts and scales. Any other hit just plays the sound.
 */
using UnityEngine;
using DG.Tweening;

public class Level173 : MonoBehaviour
{
    public AudioClip ses;
    public GameObject[] lose;
    public GameObject[] win;

    private int top1CountMax = 2;
    private int top3CountMax = 4;
    /// <summary>
    /// Size added per hit: top1 at 2 hits is 1.5 + 2 * 0.375 = 2.25, and top3 at 4 hits is 0.75 + 4
    /// * 0.375 = 2.25, so both reach the same size at the win.
    /// </summary>
    private float increase = 0.375f;

    public TriggerEmitter top1;
    public TriggerEmitter top3;
    private Vector3 top1Pos = Vector3.zero;
    private Vector3 top3Pos = Vector3.zero;

    private int top1Count;
    private int top3Count;

    private bool over;

    // Start is called before the first frame update
    void Start()
    {
        top1Pos = top1.transform.position;
        top3Pos = top3.transform.position;
        top1.OnTriggerEnter2d.AddListener((coll) =>
        {
            // After the win the item no longer counts hits, even if it still touches something on
            // its way back.
            if (over) { return; }
            if (coll.CompareTag("Player"))
            {
                top1Count++;
                top1.transform.localScale = Vector3.one * (1.5f + (top1Count) * increase);
                // Each hit forces the item through its pointer-up path, so one drag can score at
                // most one hit before it has to be picked up again.
                top1.GetComponent<DraggableItem>().OnPointerUp(null);
                Check();
            }
        });
        top3.OnTriggerEnter2d.AddListener((coll) =>
        {
            if (over) { return; }
            if (coll.CompareTag("Player"))
            {
                top3Count++;
                top3.transform.localScale = Vector3.one * (0.75f + (top3Count) * increase);
                top3.GetComponent<DraggableItem>().OnPointerUp(null);
                Check();
            }
        });
        top1.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
        {
            top1.GetComponent<DraggableItem>().enabled = false;
            top1.transform.DOMove(top1Pos, 0.5f).OnComplete(() =>
            {
                // Dragging comes back only if the puzzle is still running, so an item that arrives
                // home after the win stays locked.
                if (!over)
                {
                    top1.GetComponent<DraggableItem>().enabled = true;
                }
            });
        });
        top3.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
        {
            top3.GetComponent<DraggableItem>().enabled = false;
            top3.transform.DOMove(top3Pos, 0.5f).OnComplete(() =>
            {
                if (!over)
                {
                    top3.GetComponent<DraggableItem>().enabled = true;
                }
            });
        });
    }

    private void Check()
    {
        // Both listeners already return early once over is set; this keeps Check itself from
        // running the win twice.
        if (over) { return; }
        if (top1Count == top1CountMax && top3Count == top3CountMax)
        {
            over = true;
            AudioManager.instance.Play(ses);
            // Disables the trigger components as well as the drag components, so neither item can
            // be used once solved.
            top1.enabled = top3.enabled = false;
            top1.GetComponent<DraggableItem>().enabled = top3.GetComponent<DraggableItem>().enabled = false;
            foreach (var item in lose)
            {
                item.SetActive(false);
            }
            foreach (var item in win)
            {
                item.SetActive(true);
            }
            this.WaitAndDo(0.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
        }
        else if (top1Count > top1CountMax || top3Count > top3CountMax)
        {
            Instantiate(GameManager.instance.wrongPrefab, transform);
            top1Count = 0;
            top3Count = 0;
            // Counts are zero here, so this restores the starting scales of 1.5 and 0.75.
            top1.transform.localScale = Vector3.one * (1.5f + (top1Count) * increase);
            top3.transform.localScale = Vector3.one * (0.75f + (top3Count) * increase);
        }
        else
        {
            AudioManager.instance.Play(ses);
        }
    }
}
