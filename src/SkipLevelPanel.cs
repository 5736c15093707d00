/*
 * The skip panel over a level, opened by the bottom panel's skip button. Its skip button takes cost
 * coins, marks the level skipped (PlayerPrefs "level_skipped_" + level, which
 * GameManager.IsLevelSkipped reads) and moves on as a passed level does, to the next level. Too
 * few coins skip nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipLevelPanel : MonoBehaviour
{
    public static SkipLevelPanel instance;

    /// <summary>
    /// The skip's price in coins.
    /// </summary>
    public static int cost = 30;

    public Button skipButton;
    public Button closeButton;

    void Awake()
    {
        instance = this;
        skipButton.onClick.AddListener(Skip);
        closeButton.onClick.AddListener(Close);
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    void Skip()
    {
        if (GameManager.instance.coins < cost)
            return;
        // Off at once, so a second tap before the next level opens cannot pay twice.
        skipButton.interactable = false;
        GameManager.instance.coins -= cost;
        PlayerPrefs.SetInt("level_skipped_" + GameManager.instance.currentLevel, 1);
        GameManager.instance.LevelPassed();
    }

    void Close()
    {
        gameObject.SetActive(false);
    }
}
