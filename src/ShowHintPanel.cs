/*
 * The hint panel over a level, opened by the bottom panel's hint button. Its buy button takes cost
 * coins and shows the level's hint (a LocalizeMe of item type hint, hidden until bought); once
 * bought the hint stays shown for this opening of the level. Too few coins buy nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHintPanel : MonoBehaviour
{
    public static ShowHintPanel instance;

    /// <summary>
    /// The hint's price in coins.
    /// </summary>
    public static int cost = 10;

    public Button buyButton;
    public Button closeButton;
    public GameObject hint;

    void Awake()
    {
        instance = this;
        buyButton.onClick.AddListener(Buy);
        closeButton.onClick.AddListener(Close);
        hint.SetActive(false);
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    void Buy()
    {
        if (GameManager.instance.coins < cost)
            return;
        GameManager.instance.coins -= cost;
        buyButton.gameObject.SetActive(false);
        hint.SetActive(true);
    }

    void Close()
    {
        gameObject.SetActive(false);
    }
}
