/*
 * Shows letter buttons that each set a one-letter input, and checks that input on submit against
 * an answer picked by the current language. Each button gets a generated label child showing its
 * letter. A click replaces the input instead of appending to it. Clear empties the input. Submit
 * either locks itself and passes the level when the correct effect is destroyed, or shows the
 * wrong effect and keeps the input.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level136 : MonoBehaviour
{
    public Button clear;
    public Button submit;
    public Button[] buttons;

    public TextMeshProUGUI inputField;

    public string correctValue_en = "G";
    public string correctValue_tr = "E";
    public string correctValue_es = "E";
    public string correctValue_pt = "E";
    public string correctValue_de = "E";
    public string correctValue_it = "E";
    public string correctValue_ru = "E";

    /// <summary>
    /// Any language without its own branch falls back to the English answer.
    /// </summary>
    string correctValue
    {
        get
        {
            if (Strings.curLang == Strings.Language.ES) return correctValue_es;
            if (Strings.curLang == Strings.Language.TR) return correctValue_tr;
            if (Strings.curLang == Strings.Language.PT) return correctValue_pt;
            if (Strings.curLang == Strings.Language.DE) return correctValue_de;
            if (Strings.curLang == Strings.Language.IT) return correctValue_it;
            if (Strings.curLang == Strings.Language.RU) return correctValue_ru;
            return correctValue_en;
        }
    }

    string _input = string.Empty;

    /// <summary>
    /// Setting input also writes the visible text, so the field and the stored value stay equal.
    /// </summary>
    string input
    {
        get
        {
            return _input;
        }
        set
        {
            _input = value;
            inputField.text = value;
        }
    }

    void Start()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            int curInd = i;
            buttons[i].onClick.AddListener(() =>
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                // The letter comes from the button's index as an ASCII code: index 0 gives 65,
                // which is A, and index 2 gives C.
                input = ((char)(65 + curInd)).ToString();
            });

            var go = new GameObject("text");
            var t = go.AddComponent<TextMeshProUGUI>();
            t.text = ((char)(65 + i)).ToString();
            t.color = Color.black;
            t.fontSize = 80;
            t.alignment = TextAlignmentOptions.Midline;
            // Passing false keeps the label's local transform, so the text is placed relative to
            // its button rather than keeping its world position.
            go.transform.SetParent(buttons[i].transform, false);
        }

        clear.onClick.AddListener(() =>
        {
            input = string.Empty;
        });

        submit.onClick.AddListener(() =>
        {
            if (input == correctValue)
            {
                submit.interactable = false;
                Instantiate(GameManager.instance.correctPrefab, inputField.transform.position, Quaternion.identity, transform).OnDestroyed(() =>
                {
                    GameManager.instance.LevelPassed();
                });
            }
            else
            {
                Instantiate(GameManager.instance.wrongPrefab, inputField.transform.position,  Quaternion.identity, transform);
            }
        });
    }
}
