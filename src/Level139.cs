/*
 * Waits until the dragged hair's anchored y exceeds 350, then wins the level once, after one
 * second.
 */
using UnityEngine;

public class Level139 : MonoBehaviour
{
    public DraggableItem hair;
    void Start()
    {

    }

    bool over = false;
    void Update()
    {
        if (over) return;

        if(hair.GetComponent<RectTransform>().anchoredPosition.y > 350)
        {
            over = true;
            this.WaitAndDo(1, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        }
    }
}
