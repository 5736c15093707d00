/*
 * Wins when the device turns to landscape right, and until then tapping the button shows a wrong
 * mark. Update polls GameManager.orientation each frame and acts only once: it swaps the button
 * sprite and passes the level 1.5 s later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level32 : MonoBehaviour
{
    public Button a;
    public Sprite b;
    bool over = false;
    void Start()
    {
        a.onClick.AddListener(() =>
        {
            // Once the win has started, taps show nothing.
            if (!over)
            {
                Instantiate(GameManager.instance.wrongPrefab, a.transform.position, Quaternion.identity, transform);
            }
        });
    }

    void Update()
    {
        if (over)
            return;
        if (GameManager.orientation == DeviceOrientation.LandscapeRight)
        {
            over = true;
            GetComponent<AudioSource>().Play();
            a.image.sprite = b;
            this.WaitAndDo(1.5f, () => 
            {
                Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform).OnDestroyed(() =>
                {
                    GameManager.instance.LevelPassed();
                });
            });
        }
    }
}
