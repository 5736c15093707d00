using UnityEngine;

public class Level4_Sun : MonoBehaviour
{
    public GameObject flowerClose, flowerOpen;

    /// <summary>
    /// The sun starts overlapping four colliders; the flower opens once it has left all of them.
    /// </summary>
    int touchingCount = 4;

    void OnTriggerExit2D(Collider2D collision)
    {
        touchingCount--;
        if (touchingCount == 0)
        {
            flowerClose.SetActive(false);
            flowerOpen.SetActive(true);

            this.WaitAndDo(3, () =>
            {
                GameManager.instance.LevelPassed();
            });
        }
    }
}
