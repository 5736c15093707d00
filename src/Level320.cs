/*
 * Applies each draggable item's movement constraints every frame. The level is won once all three
 * items have stayed within threshold of their target x positions for 2 uninterrupted seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level320 : MonoBehaviour
{
    public float threshold = 20f;

    public float[] poses;
    public RectTransform[] items;

    public float timer;

    bool over;
    
    
    void Update()
    {
        foreach (var item in items)
        {
            // Constraints keep running even after the win, so items stay limited while the end
            // sequence plays.
            item.GetComponent<DraggableItemV2>().ConstraintUpdate();
        }

        if (over)
        {
            return;
        }

        if (IsWin())
        {
            timer += Time.deltaTime;
            if (timer >= 2)
            {
                over = true;
                GameManager.WinGame(transform, 0);
            }
        }
        else
        {
            // Leaving any range resets the count, so the 2 seconds must be continuous.
            timer = 0;
        }
    }

    bool IsWin()
    {
        // Each range is inclusive. For example, poses[0] = 100 with threshold 20 accepts x from 80
        // to 120. Only indices 0 to 2 are checked.
        return items[0].anchoredPosition.x >= poses[0] - threshold &&
               items[0].anchoredPosition.x <= poses[0] + threshold &&
               items[1].anchoredPosition.x >= poses[1] - threshold &&
               items[1].anchoredPosition.x <= poses[1] + threshold &&
               items[2].anchoredPosition.x >= poses[2] - threshold &&
               items[2].anchoredPosition.x <= poses[2] + threshold;
    }
}
