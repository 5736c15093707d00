/*
 * Runs a three-step quiz. Each step is an object in stages with its own question text, looked up
 * by a key built from a step prefix and the current level. Buttons 0, 5 and 6 are the right
 * answers for steps one, two and three. Every other wired button sends the player back to step
 * one. Answering step three plays the correct effect, and the level is won when that effect is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level79 : MonoBehaviour {
    public TextMeshProUGUI questionField;
    public Button[] buttons;
    public GameObject[] stages;

    private void Start() {
        Strings.SetText(questionField, Strings.cur["custom1_" + GameManager.instance.currentLevelLocal]);

        // Buttons 0 to 2 belong to the first stage; the right one hides stage 0, shows stage 1 and
        // switches to the second question.
        buttons[0].onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            stages[0].SetActive(false);
            stages[1].SetActive(true);
            Strings.SetText(questionField, Strings.cur["custom2_" + GameManager.instance.currentLevelLocal]);
        });

        buttons[1].onClick.AddListener(() => {
            Wrong(buttons[1].transform);
        });
        buttons[2].onClick.AddListener(() => {
            Wrong(buttons[2].transform);
        });

        buttons[5].onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            stages[1].SetActive(false);
            stages[2].SetActive(true);
            Strings.SetText(questionField, Strings.cur["custom3_" + GameManager.instance.currentLevelLocal]);
        });
        buttons[3].onClick.AddListener(() => {
            Wrong(buttons[3].transform);
        });
        buttons[4].onClick.AddListener(() => {
            Wrong(buttons[4].transform);
        });

        buttons[6].onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            // All three final buttons are locked, so further clicks cannot spawn a second correct
            // effect or send the player back after the win has started.
            buttons[6].interactable = buttons[7].interactable = buttons[8].interactable = false;
            Instantiate(GameManager.instance.correctPrefab, buttons[6].transform.position, Quaternion.identity, transform).WinOnDestroyed();
        });
        buttons[7].onClick.AddListener(() => {
            Wrong(buttons[7].transform);
        });
        buttons[8].onClick.AddListener(() => {
            Wrong(buttons[8].transform);
        });
    }

    /// <summary>
    /// Shows the wrong effect at the pressed button for half a second, parented to this object's
    /// parent. It then restores stage one and its question, whichever stage was showing.
    /// </summary>
    private void Wrong(Transform sender) {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        Instantiate(GameManager.instance.wrongPrefab, sender.position, Quaternion.identity, transform.parent).SetTime(0.5f);
        stages[0].SetActive(true);
        stages[1].SetActive(false);
        stages[2].SetActive(false);
        Strings.SetText(questionField, Strings.cur["custom1_" + GameManager.instance.currentLevelLocal]);
    }
}
