/*
 * Counting puzzle. Plus and minus buttons move a non-negative counter shown in a text field, and
 * submit compares it to the expected answer. That answer is either one fixed number or, when
 * multiAnswer is set, a number picked by the current language in Strings.curLang. A right answer
 * disables submit, fades in the explanation, and wins once the correct mark is destroyed. A wrong
 * one shows a wrong mark and leaves submit usable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level3 : MonoBehaviour
{
    /// <summary>
    /// When true, CorrectAnswer ignores correctAnswer and uses the per-language fields below.
    /// </summary>
    public bool multiAnswer = false;

    [Header("If multi answer is false")]
    public int correctAnswer = 8;

    [Header("If multi answer is true")]
    public int correctAnswer_en = 4;
    public int correctAnswer_tr = 4;
    public int correctAnswer_es = 4;
    public int correctAnswer_pt = 4;
    public int correctAnswer_it = 4;
    public int correctAnswer_de = 4;
    public int correctAnswer_fr = 4;
    public int correctAnswer_ru = 4;
    public int correctAnswer_vn = 4;
    public int correctAnswer_kr = 4;
    public int correctAnswer_pl = 6;
    public int correctAnswer_hi = 6;
    public int correctAnswer_in = 6;
    public int correctAnswer_ms = 6;
    public int correctAnswer_ar = 6;
    public GameObject explainStuff;

    public TMPro.TextMeshProUGUI inputField;
    public Button plusButton, minusButton, submitButton;

    int _currentCount;

    /// <summary>
    /// Reads the language on each access, so a language change during the level changes the answer.
    /// Any language not tested here gets correctAnswer_en. With the defaults, PL gives 6 and an
    /// untested language gives 4.
    /// </summary>
    int CorrectAnswer
    {
        get
        {
            if (!multiAnswer)
            {
                return correctAnswer;
            }
            else
            {
                if (Strings.curLang == Strings.Language.TR)
                {
                    return correctAnswer_tr;
                }
                else if (Strings.curLang == Strings.Language.ES)
                {
                    return correctAnswer_es;
                }
                else if (Strings.curLang == Strings.Language.PT)
                {
                    return correctAnswer_pt;
                }
                else if (Strings.curLang == Strings.Language.IT)
                {
                    return correctAnswer_it;
                }
                else if (Strings.curLang == Strings.Language.DE)
                {
                    return correctAnswer_de;
                }
                else if (Strings.curLang == Strings.Language.FR)
                {
                    return correctAnswer_fr;
                }
                else if (Strings.curLang == Strings.Language.RU)
                {
                    return correctAnswer_ru;
                }
                else if (Strings.curLang == Strings.Language.VN)
                {
                    return correctAnswer_vn;
                }
                else if (Strings.curLang == Strings.Language.KR)
                {
                    return correctAnswer_kr;
                }
                else if (Strings.curLang == Strings.Language.PL)
                {
                    return correctAnswer_pl;
                }
                else if (Strings.curLang == Strings.Language.HI)
                {
                    return correctAnswer_hi;
                }
                else if (Strings.curLang == Strings.Language.IN)
                {
                    return correctAnswer_in;
                }
                else if (Strings.curLang == Strings.Language.MS)
                {
                    return correctAnswer_ms;
                }
                else if (Strings.curLang == Strings.Language.AR)
                {
                    return correctAnswer_ar;
                }
                else return correctAnswer_en;
            }
        }
    }
    int currentCount
    {
        get => _currentCount;
        // A negative value leaves the field and the text untouched. Minus at 0 computes -1, which
        // is dropped, so the count stays 0.
        set
        {
            if (value < 0) return;
            _currentCount = value;
            inputField.text = value.ToString();
        }
    }

    void Start()
    {
        // Goes through the setter so the text field shows 0 from the start.
        currentCount = 0;

        plusButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            currentCount++;
        });

        minusButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            currentCount--;
        });

        submitButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);

            if (currentCount == CorrectAnswer)
            {
                // Disabling submit stops further correct submissions from starting more fades and
                // marks.
                submitButton.interactable = false;
                // Activated before the GetComponentsInChildren calls, which by default skip
                // inactive objects, so the explanation's parts are found.
                explainStuff.SetActive(true);
                var explainImages = explainStuff.GetComponentsInChildren<Image>();
                var explainTexts = explainStuff.GetComponentsInChildren<TMPro.TextMeshProUGUI>();
                // Tweens p from 0 to 1 over one second and writes it as the alpha of every found
                // image and text, so the explanation starts transparent and fades in together.
                DOTween.To(p =>
                {
                    foreach (var item in explainImages)
                    {
                        item.color = item.color.Set(a: p);
                    }
                    foreach (var item in explainTexts)
                    {
                        item.color = item.color.Set(a: p);
                    }
                }, 0, 1, 1).OnComplete(() =>
                {
                    // Spawned at the input field only after the fade finishes. WinOnDestroyed is
                    // attached to it.
                    Instantiate(GameManager.instance.correctPrefab, inputField.transform.position, Quaternion.identity, transform).WinOnDestroyed();
                });
            }
            else
            {
                // Only a wrong mark appears. The counter and submit stay as they are, so the
                // player can retry.
                Instantiate(GameManager.instance.wrongPrefab, inputField.transform.position, Quaternion.identity, transform);
            }
        });
    }
}
