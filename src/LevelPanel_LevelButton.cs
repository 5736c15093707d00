/*
 * Shows one level on the level list and opens it on click. The button is usable only once its
 * level is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelPanel_LevelButton : MonoBehaviour
{
    [SerializeField]
    private Image imageRenderer;
    [SerializeField]
    private Sprite enabledSprite;
    [SerializeField]
    private Sprite disabledSprite;
    [SerializeField]
    private Sprite skippedSprite;
    [SerializeField]
    private GameObject skippedTextField;
    [SerializeField]
    private TextMeshProUGUI levelTextField;
    [SerializeField]
    private Button button;

    private bool isEnabled;
    private int level;


    /// <summary>
    /// Stores the level, sets its title, and adds a click listener that checks isEnabled at click
    /// time. It then sets the sprite and returns this so calls can be chained.
    /// </summary>
    public LevelPanel_LevelButton Init(int level)
    {
        this.level = level;
        Strings.SetText(levelTextField, string.Format(Strings.cur["level_title"], level));

        button.onClick.AddListener(() =>
        {
            if (isEnabled)
            {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                GameManager.instance.OpenLevel(level);
            }
        });

        UpdateSelf();

        return this;
    }

    private void Start()
    {

    }

    private void UpdateSelf()
    {
        // With lastUnlockedLevel 7, level 7 is enabled and level 8 is disabled; the skipped sprite
        // and label appear only on enabled levels.
        isEnabled = GameManager.instance.lastUnlockedLevel >= level;

        if (isEnabled)
        {
            if (GameManager.instance.IsLevelSkipped(level))
            {
                imageRenderer.sprite = skippedSprite;
                skippedTextField.SetActive(true);
            }
            else
            {
                imageRenderer.sprite = enabledSprite;
                skippedTextField.SetActive(false);
            }
        }
        else
        {
            imageRenderer.sprite = disabledSprite;
            skippedTextField.SetActive(false);
        }
    }
}
