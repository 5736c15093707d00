/*
 * Listens for a trigger on the man, then swaps in the awake sprite, hides dream and sleep, plays
 * the wake sound after 0.3 s and shows the correct prefab after 1.3 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Won as soon as a "Player" collider first touches the man; nothing resets this level.
/// </summary>
public class Level223 : MonoBehaviour
{
    public AudioClip blinkSound, wakeSound;
    public TriggerEmitter man;
    public Image manImage;
    public Sprite manAwakeSprite;
    public GameObject dream, sleep;
    void Start()
    {
        man.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            // Comparing against the awake sprite makes the wake-up run once; later touches find
            // that sprite already set and do nothing.
            if(coll.CompareTag("Player") && manImage.sprite != manAwakeSprite)
            {
                manImage.sprite = manAwakeSprite;
                Success();
                AudioManager.instance.Play(blinkSound);
            }
        });
    }

    void Success()
    {
        dream.SetActive(false);
        sleep.SetActive(false);

        this.WaitAndDo(0.3f, () =>
        {
            AudioManager.instance.Play(wakeSound);
        });

        // Both delays count from Success, so the correct prefab follows the wake sound by one
        // second.
        this.WaitAndDo(1.3f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
