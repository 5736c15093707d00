/*
 * A code-entry level. Each numpad button adds its index digit until maxLength is reached, Clear
 * empties the field, and OK compares the text with correctAnswer for the current language. A match
 * turns off OK and passes the level once the correct icon destroys itself. A mismatch only shows
 * the wrong icon and leaves the typed text in place.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Level21 : MonoBehaviour
{
    public Language_String_Dict correctAnswer;
    public int maxLength = 5;
    public AutoDestroySelf wrongIconPrefab;
    public AutoDestroySelf correctIconPrefab;
    public TextMeshProUGUI inputField;
    public Button[] numpadButtons;
    public Button clearButton;
    public Button okButton;
    void Start()
    {
        clearButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            inputField.text = string.Empty;
        });
        okButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            if (inputField.text == correctAnswer[Strings.curLang])
            {
                okButton.interactable = false;
                Instantiate(correctIconPrefab, inputField.transform.position, Quaternion.identity, transform).OnDestroyed(() =>
                 {
                     GameManager.instance.LevelPassed();
                 });
            }
            else
            {
                Instantiate(wrongIconPrefab, inputField.transform.position, Quaternion.identity, transform);
            }
        });

        for (int i = 0; i < numpadButtons.Length; i++)
        {
            // Button i adds the digit i, so the buttons must be in order starting at 0. A button
            // at index 10 would add two characters.
            int myNumber = i;
            numpadButtons[i].onClick.AddListener(() =>
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                // The length is checked before anything is added, so with maxLength 5 a sixth
                // press is ignored until Clear is used.
                if (inputField.text.Length < maxLength)
                {
                    inputField.text += myNumber;
                }
            });
        }
    }
}
