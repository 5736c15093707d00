/*
 * Runs a two-cat puzzle in which dragging either cat moves the other so it stays one canvas width
 * away horizontally. Contacts on either cat are routed to one handler, keyed on the collider's
 * name. Touching "but" and "cheese" each eats the item and adds to count. Touching "fish" wins
 * only after both have been eaten. Otherwise both cats lock, the wrong prefab plays, and Res
 * restores every item and position once that prefab is destroyed.
 */
using UnityEngine;

public class Level172 : MonoBehaviour
{
    public AudioClip eatSound;

    public RectTransform canvas;

    public RectTransform cat1;
    public RectTransform cat2;
    private DraggableItem cat1DG;
    private DraggableItem cat2DG;
    /// <summary>
    /// Set and cleared by the drag start and end events, and read in LateUpdate to decide which cat
    /// is leading.
    /// </summary>
    private bool cat1Pressing;
    private bool cat2Pressing;

    public Transform but;
    public Transform cheese;
    public Transform fish;

    /// <summary>
    /// Start positions captured in Start so that Res can put the cats and food back after a wrong
    /// answer.
    /// </summary>
    private Vector2 cat1SP = Vector2.zero;
    private Vector2 cat2SP = Vector2.zero;
    private Vector2 butSP = Vector2.zero;
    private Vector2 cheeseSP = Vector2.zero;
    private Vector2 fishSP = Vector2.zero;

    /// <summary>
    /// Number of items eaten this round, either "but" or "cheese"; it reaches 2 only when both are
    /// gone.
    /// </summary>
    private int count;

    // Start is called before the first frame update
    void Start()
    {
        cat1SP = cat1.transform.position;
        cat2SP = cat2.transform.position;
        butSP = but.transform.position;
        cheeseSP = cheese.transform.position;
        fishSP = fish.transform.position;

        cat1DG = cat1.GetComponent<DraggableItem>();
        cat2DG = cat2.GetComponent<DraggableItem>();
        cat1DG.DragStartedEvent.AddListener(() => cat1Pressing = true);
        cat1DG.DragEndedEvent.AddListener(() => cat1Pressing = false);
        cat2DG.DragStartedEvent.AddListener(() => cat2Pressing = true);
        cat2DG.DragEndedEvent.AddListener(() => cat2Pressing = false);
        // Both cats share one handler, so it does not matter which cat touches an item.
        cat1.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener(OnCatTrigger);
        cat2.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener(OnCatTrigger);
    }

    private void OnCatTrigger(Collider2D coll)
    {
        if (coll.name == "but")
        {
            count++;
            AudioManager.instance.Play(eatSound);
            // Deactivating the eaten item means it cannot trigger again this round, so each item
            // adds to count only once.
            coll.gameObject.SetActive(false);
        }
        else if (coll.name == "cheese")
        {
            count++;
            AudioManager.instance.Play(eatSound);
            coll.gameObject.SetActive(false);
        }
        else if (coll.name == "fish")
        {
            // Fish is the last course: it wins only after both other items are eaten, and eating
            // it early counts as a loss.
            if (count == 2)
            {
                coll.gameObject.SetActive(false);
                AudioManager.instance.Play(eatSound);
                this.WaitAndDo(0.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
            }
            else
            {
                // Both cats go through their pointer-up path and then have dragging switched off,
                // so neither can be moved while the wrong prefab plays; Res switches them back on.
                cat1DG.OnPointerUp(null);
                cat2DG.OnPointerUp(null);
                cat1DG.enabled = false;
                cat2DG.enabled = false;
                this.WaitAndDo(0.5f, () => Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res));
            }
        }
    }

    /// <summary>
    /// Runs after the wrong prefab is destroyed; both cats go back to their start, since
    /// LateUpdate moves the twin only while a cat is dragged.
    /// </summary>
    private void Res()
    {
        count = 0;

        but.gameObject.SetActive(true);
        cheese.gameObject.SetActive(true);
        fish.gameObject.SetActive(true);

        cat1.transform.position = cat1SP;
        cat2.transform.position = cat2SP;
        but.transform.position = butSP;
        cheese.transform.position = cheeseSP;
        fish.transform.position = fishSP;

        cat1DG.enabled = true;
        cat2DG.enabled = true;
    }

    /// <summary>
    /// Runs after every Update call of the frame and copies the dragged cat's position onto its
    /// twin. If both flags were set, cat1 would lead because of the else-if.
    /// </summary>
    void LateUpdate()
    {
        if (cat1Pressing)
        {
            // In the left half of the canvas the twin goes one width right; otherwise one width
            // left.
            if (cat1.anchoredPosition.x < 0)
            {
                // With a canvas 1080 wide, cat1 at x = -200 puts cat2 at x = 880; cat2 keeps its
                // own y.
                cat2.anchoredPosition = new Vector2(cat1.anchoredPosition.x + canvas.sizeDelta.x, cat2.anchoredPosition.y);
            }
            else
            {
                cat2.anchoredPosition = new Vector2(cat1.anchoredPosition.x - canvas.sizeDelta.x, cat2.anchoredPosition.y);
            }
        }
        else if (cat2Pressing)
        {
            // Same rule with cat2 leading, used when only cat2 is being dragged.
            if (cat2.anchoredPosition.x < 0)
            {
                cat1.anchoredPosition = new Vector2(cat2.anchoredPosition.x + canvas.sizeDelta.x, cat1.anchoredPosition.y);
            }
            else
            {
                cat1.anchoredPosition = new Vector2(cat2.anchoredPosition.x - canvas.sizeDelta.x, cat1.anchoredPosition.y);
            }
        }
    }
}
