/*
 * Counter puzzle whose answer is 10. Plus and minus change a non-negative count shown in the text
 * field, and submit either wins or shows a wrong mark. Separately, Update watches for landscape
 * right and plays the Animator state "level37" once.
 */
using UnityEngine;
using UnityEngine.UI;
using static AudioManager;

public class Level36 : MonoBehaviour
{
    public TMPro.TextMeshProUGUI inputField;
    public Button plusButton, minusButton, submitButton;
    bool isCompleted = false;

    bool over = false;
    int _currentCount;

    int currentCount
    {
        get => _currentCount;
        set
        {
            // Negative values are ignored, so minus at 0 keeps the count at 0.
            if (value < 0) return;
            _currentCount = value;
            inputField.text = value.ToString();
        }
    }

    void Start()
    {
        currentCount = 0;

        plusButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(SoundType.buttonClick);
            currentCount++;
        });

        minusButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(SoundType.buttonClick);
            currentCount--;
        });

        submitButton.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(SoundType.buttonClick);
            if (currentCount == 10)
            {
                // Disabling submit stops further checks. isCompleted also makes sure this branch
                // produces only one correct mark and one LevelPassed.
                submitButton.interactable = false;

                if (!isCompleted)
                {
                    isCompleted = true;

                    Instantiate(GameManager.instance.correctPrefab, inputField.transform.position, Quaternion.identity, transform).OnDestroyed(() =>
                    {
                        GameManager.instance.LevelPassed();
                    });
                }
            }
            else
            {
                // A wrong answer keeps submit enabled for another try.
                Instantiate(GameManager.instance.wrongPrefab, inputField.transform.position, Quaternion.identity, transform);
            }
        });
    }

    void Update()
    {
        // The over flag makes the animation start only on the first frame in landscape right.
        if (!over && GameManager.orientation == DeviceOrientation.LandscapeRight)
        {
            over = true;
            GetComponent<Animator>().Play("level37");
        }
    }
}
