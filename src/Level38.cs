/*
 * Two-button chord. The level wins when both buttons are down together, and a lone press is marked
 * wrong if the second press does not follow within 0.25 s. btn3 is an optional extra button that
 * only shows a wrong mark.
 */
using UnityEngine;

public class Level38 : MonoBehaviour
{
    public ButtonExtended btn1, btn2, btn3;
    int presses = 0;
    bool gameOver = false;

    void Start()
    {
        btn1.onPress.AddListener(() => { press(btn1.transform); });
        btn2.onPress.AddListener(() => { press(btn2.transform); });
        btn1.onRelease.AddListener(release);
        btn2.onRelease.AddListener(release);

        // The ?. skips adding the listener when btn3 holds a null reference.
        btn3?.onPress.AddListener(() =>
        {
            Instantiate(GameManager.instance.wrongPrefab, btn3.transform.position, Quaternion.identity, transform);
        });
    }

    void press(Transform sender)
    {
        if (gameOver)
            return;

        presses++;
        if (presses == 2)
        {
            gameOver = true;
            // Both buttons get a correct mark, but only the one at btn1 passes the level when
            // destroyed.
            Instantiate(GameManager.instance.correctPrefab, btn1.transform.position, Quaternion.identity, transform).OnDestroyed(()=> { GameManager.instance.LevelPassed(); });
            Instantiate(GameManager.instance.correctPrefab, btn2.transform.position, Quaternion.identity, transform);
        }
        else
        {
            // The check runs after the delay, so a second press within 0.25 s sets gameOver and no
            // wrong mark appears.
            this.WaitAndDo(.25f, () =>
            {
                if (!gameOver)
                {
                    Instantiate(GameManager.instance.wrongPrefab, sender.position, Quaternion.identity, transform);
                }
            });
        }
    }
    void release()
    {
        presses--;
    }
}
