/*
 * Toggles buttons on and off, showing an on button at full opacity and an off one as fully
 * transparent. Update wins the level once the toggles match a fixed pattern and hold it for 2
 * seconds straight.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level321 : MonoBehaviour
{
    public Image[] btns;
    bool[] values;
    /// <summary>
    /// The winning pattern has only the fourth and fifth buttons on. It has nine entries, so at
    /// most nine buttons can be compared.
    /// </summary>
    bool[] corrValues = new bool[]{false, false, false, true, true, false, false, false, false};
    bool over;
    float timer;
    
    void Start()
    {
        // Every toggle starts off, matching the transparent look the presses give an off button.
        values = new bool[btns.Length];
        
        
        for (int i = 0; i < btns.Length; i++)
        {
            // Each listener needs its own copy of the index. If they all captured i, they would
            // all see the value it has after the loop.
            int curInd = i;
            btns[i].GetComponent<ButtonExtended>().onPress.AddListener(()=>
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                
                values[curInd] = ! values[curInd];
                btns[curInd].color = values[curInd] ? Color.white : new Color(1,1,1,0);
            });
        }
    }

    void Update()
    {
        if (over) {
            return;
        }

        if (isCorr())
        {
            timer += Time.deltaTime;
            if (timer >= 2)
            {
                over = true;
                GameManager.WinGame(transform, 0);
            }
        }
        else
        {
            // Any mismatch resets the timer, so the correct pattern has to stay in place for the
            // full 2 seconds.
            timer = 0;
        }
    }

    bool isCorr()
    {
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] != corrValues[i])
            {
                return false;
            }
        }
        return true;
    }
}
