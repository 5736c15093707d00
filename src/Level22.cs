/*
 * Both buttons must be held down at once. Presses raise a counter and releases lower it. When the
 * counter reaches two, the sound plays, the screen object shows, and 2 s later the corr prefab
 * spawns. The level passes when that prefab is destroyed.
 */
using UnityEngine;

public class Level22 : MonoBehaviour
{
    public AutoDestroySelf corr;
    public ButtonExtended btn1, btn2;
    public GameObject ekran;

    int presses;

    bool gameOver;

    void Start()
    {
        btn1.onPress.AddListener(press);
        btn2.onPress.AddListener(press);
        btn1.onRelease.AddListener(release);
        btn2.onRelease.AddListener(release);
    }

    void press()
    {
        if (gameOver) return;

        presses += 1;
        // Reached only while both buttons are held together, because each release lowers the count
        // again.
        if (presses == 2)
        {
            GetComponent<AudioSource>().Play();
            gameOver = true;
            ekran.SetActive(true);
            this.WaitAndDo(2f, () =>
            {
                Instantiate(corr, transform.position, Quaternion.identity, transform).OnDestroyed(() =>
                {
                    GameManager.instance.LevelPassed();
                });
            });
        }
    }

    void release()
    {
        presses -= 1;
    }
}
