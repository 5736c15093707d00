/*
 * Runs a counting puzzle. Plus and minus edit a non-negative count shown in inputField, and submit
 * compares it with correctValue. Each tooth button drops and fades its tooth and then destroys it.
 * A correct submit wins; a wrong one shows the wrong prefab at the field and play continues.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class Level227 : MonoBehaviour
{
    public ButtonExtended plus, minus, submit;
    public TextMeshProUGUI inputField;
    public int correctValue = 12;
    public ButtonExtended[] teeth;
    public AudioClip teethFallSound;

    int _currentCount;
    /// <summary>
    /// The setter ignores negative values, so pressing minus at 0 leaves both the count and the
    /// text at 0. The text is written only when the value changes through this setter.
    /// </summary>
    int currentCount
    {
        get
        {
            return _currentCount;
        }
        set
        {
            if (value < 0)
                return;

            _currentCount = value;
            inputField.text = value.ToString();
        }
    }

    void Start()
    {
        foreach (var be in teeth)
        {
            // The foreach variable is captured fresh on each iteration, so every listener animates
            // its own tooth.
            be.onPress.AddListener(() => { TeethAction(be.transform); });
        }

        plus.onPress.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            currentCount++;
        });

        minus.onPress.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            currentCount--;
        });

        submit.onPress.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);

            if (currentCount == correctValue)
            {
                // Disabling submit stops a second correct press from spawning another correct
                // prefab during the 0.3 s wait.
                submit.interactable = false;
                this.WaitAndDo(0.3f, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, inputField.transform.position, Quaternion.identity, transform).WinOnDestroyed();
                });
            }
            else
            {
                Instantiate(GameManager.instance.wrongPrefab, inputField.transform.position, Quaternion.identity, transform);
            }
        });
    }

    void TeethAction(Transform tooth)
    {
        tooth.DOMoveY(tooth.position.y - 200, 0.7f).SetEase(Ease.InCubic);
        tooth.GetComponent<Image>().DOFade(0, 0.7f).SetEase(Ease.InCubic);
        // The object is destroyed after 1 s, which leaves time for the 0.7 s fall and fade to
        // finish.
        Destroy(tooth.gameObject, 1);
        AudioManager.instance.Play(teethFallSound);
    }
}
