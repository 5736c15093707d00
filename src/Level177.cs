/*
 * Each item in ones waits for a Player-tagged collider. On contact it hides that collider's
 * object, snaps onto its position and turns off its own raycast target, dragging and box collider
 * so it stays placed. The second placement wins after 1.5 seconds.
 */
using UnityEngine;
using TMPro;

public class Level177 : MonoBehaviour
{
    public TriggerEmitter[] ones;
    private int count;
    // Start is called before the first frame update
    void Start()
    {
        foreach (var one in ones)
        {
            one.OnTriggerEnter2d.AddListener((Collider2D coll) =>
            {
                if (coll.CompareTag("Player"))
                {
                    count++;
                    coll.gameObject.SetActive(false);
                    AudioManager.PlaySnap();
                    one.GetComponent<TextMeshProUGUI>().raycastTarget = false;
                    one.GetComponent<DraggableItem>().enabled = false;
                    one.transform.position = coll.transform.position;
                    // Turning off the collider stops this item from matching again, so each item
                    // adds to count at most once.
                    one.GetComponent<BoxCollider2D>().enabled = false;
                    if (count == 2)
                    {
                        this.WaitAndDo(1.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
                    }
                }
            });
        }
    }
}
