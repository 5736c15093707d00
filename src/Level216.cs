/*
 * A grid of toggle buttons where each press flips that button's state and sprite and then compares
 * every state with a fixed pattern. An exact match locks all buttons and spawns the correct prefab
 * a second later.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level216 : MonoBehaviour
{
    public ButtonExtended[] btns;
    public Sprite off, on;

    bool[] states;
    public AudioClip turnOnSound, turnOffSound;

    /// <summary>
    /// Target pattern indexed like btns; five of the nine entries are on.
    /// </summary>
    bool[] correctAnswer = new bool[] { false, false, false, true, true, false, true, true, true };

    void Start()
    {
        states = new bool[btns.Length];
        // Index 4 starts on, which is also its state in the target pattern.
        states[4] = true;

        for (int i = 0; i < btns.Length; i++)
        {
            int curInd = i;
            ButtonExtended btn = btns[i];
            btn.onPress.AddListener(() =>
            {
                if (states[curInd])
                {
                    states[curInd] = false;
                    turnOffSound.Play();
                    btn.GetComponent<Image>().sprite = off;
                }
                else
                {
                    states[curInd] = true;
                    turnOnSound.Play();
                    btn.GetComponent<Image>().sprite = on;
                }
                CheckWin();
            });
        }
    }

    void CheckWin()
    {
        for (int i = 0; i < states.Length; i++)
        {
            if (states[i] != correctAnswer[i])
                return;
        }
        // Locks every button once the pattern matches, so no later press can undo the win.
        foreach (var item in btns)
        {
            item.interactable = false;
        }
        this.WaitAndDo(1f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
