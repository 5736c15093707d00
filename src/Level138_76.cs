/*
 * Watches a draggable element and, once it comes within a threshold of any canvas edge, throws it
 * off that side and wins the level after one second. The moved flag makes this happen only once.
 */
using DG.Tweening;
using UnityEngine;

public class Level138_76 : MonoBehaviour
{
	public AudioClip ses;
    public float horizontalThreshold = 170;
    public float verticalThreshold = 35;
    public RectTransform canvas;

    RectTransform rt;

    private void Start()
    {
        rt = GetComponent<RectTransform>();
    }

    bool moved = false;

    void Update()
    {
        if (moved) return;

        // Sides are checked right, left, top, then bottom. For example, a 1080-wide canvas has a
        // half-width of 540, so with a threshold of 170 the right side fires at x ≥ 370.
        if (rt.anchoredPosition.x + horizontalThreshold >= canvas.rect.width/2)
        {
            GetComponent<DraggableItem>().enabled = false;
            // Dragging is turned off first; the relative, speed-based tween then moves the element
            // 500 more units outward at 150 units per second, which takes about 3.3 seconds.
            rt.DOAnchorPosX(500, 150).SetRelative().SetSpeedBased();
            moved = true;
            Win();

        }
        else if (rt.anchoredPosition.x - horizontalThreshold <= -canvas.rect.width/2)
        {
            GetComponent<DraggableItem>().enabled = false;
            rt.DOAnchorPosX(-500, 150).SetRelative().SetSpeedBased();
            moved = true;
            Win();
        }
        else if (rt.anchoredPosition.y + verticalThreshold >= canvas.rect.height / 2)
        {
            GetComponent<DraggableItem>().enabled = false;
            rt.DOAnchorPosY(500, 150).SetRelative().SetSpeedBased();
            moved = true;
            Win();
        }
        else if (rt.anchoredPosition.y - verticalThreshold <= -canvas.rect.height/2)
        {
            GetComponent<DraggableItem>().enabled = false;
            rt.DOAnchorPosY(-500, 150).SetRelative().SetSpeedBased();
            moved = true;
            Win();
        }
    }

    void Win()
    {
        ses.Play();
        this.WaitAndDo(1f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform.parent).WinOnDestroyed();
        });
    }
}
