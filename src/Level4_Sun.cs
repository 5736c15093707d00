using UnityEngine;

public class Level4_Sun : MonoBehaviour
{
    public GameObject flowerClose, flowerOpen;

    /// <summary>
    /// The colliders the sun overlaps (four at the start); the flower opens once it has left all
    /// of them.
    /// </summary>
    int touchingCount = 0;

    void OnTriggerEnter2D(Collider2D collision)
    {
        touchingCount++;
    }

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
