/*
 * Each button press cycles that button's sprite through sprites 0, 1, 2 and back to 0. The level
 * is won when buttons 0 and 1 show sprite 1 and button 2 shows sprite 2. After that the over flag
 * ignores further presses.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level304 : MonoBehaviour
{
    public Image[] btns;
    public Sprite[] sprites;
    bool over;
    void Start()
    {
        foreach (Image btn in btns)
        {
            btn.GetComponent<ButtonExtended>().onPress.AddListener(()=>
            {
                if (over) {
                    return;
                } 
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);

                // A button whose sprite is none of the three is left unchanged by presses.
                if (btn.sprite == sprites[0])
                {
                    btn.sprite = sprites[1];
                }
                else if(btn.sprite == sprites[1])
                {
                    btn.sprite = sprites[2];
                }
                else if(btn.sprite == sprites[2])
                {
                    btn.sprite = sprites[0];
                }

                // The pattern is checked after every press and reads btns[0] to btns[2], so at
                // least three buttons are needed.
                if(btns[0].sprite == sprites[1] && btns[1].sprite == sprites[1] && btns[2].sprite == sprites[2])
                {
                    over = true;
                    GameManager.WinGame(transform);
                }
            });
        }
    }
}
