/*
 * Wins the level half a second after GameManager reports landscape-left orientation; over keeps
 * this from firing more than once.
 */
using UnityEngine;

public class Level141 : MonoBehaviour
{
    bool over = false;
    void Update()
    {
        if (over) return;

        if(GameManager.orientation == DeviceOrientation.LandscapeLeft)
        {
            over = true;
            this.WaitAndDo(0.5f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        }
    }
}
