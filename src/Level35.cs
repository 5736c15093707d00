/*
 * Wins when both buttons are held at once. presses counts the buttons that are down, rising on
 * each press and falling on each release.
 */
using UnityEngine;

public class Level35 : MonoBehaviour
{
    public ButtonExtended btn1, btn2;
    int presses = 0;
    bool gameOver = false;

    void Start()
    {
        // Only btn1 plays the click sound.
        btn1.onPress.AddListener(() => { press(btn1.transform); AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick); });
        btn2.onPress.AddListener(() => { press(btn2.transform); });
        btn1.onRelease.AddListener(release);
        btn2.onRelease.AddListener(release);
    }

    void press(Transform sender)
    {
        if (gameOver)
            return;

        presses++;
        // Reaches 2 only while both are held. Pressing one, releasing it, then pressing the other
        // gives 1.
        if (presses == 2)
        {
            gameOver = true;
            Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform).OnDestroyed(()=> 
            {
                GameManager.instance.LevelPassed();
            });
        }
    }
    void release()
    {
        presses--;
    }
}
