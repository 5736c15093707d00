/*
 * The gift panel over a level, opened by the bottom panel's gift button together with the
 * "CanvasYuans" native-ad canvas. Its claim button gives gift coins once for this opening of the
 * level; closing the panel takes the native-ad canvas away with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPanel : MonoBehaviour
{
    public static GiftPanel instance;

    public int gift = 10;

    public Button claimButton;
    public Button closeButton;

    void Awake()
    {
        instance = this;
        claimButton.onClick.AddListener(Claim);
        closeButton.onClick.AddListener(Close);
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    void Claim()
    {
        claimButton.gameObject.SetActive(false);
        GameManager.instance.coins += gift;
        AudioManager.instance.PlaySound(AudioManager.SoundType.dailyGift);
        Close();
    }

    void Close()
    {
        gameObject.SetActive(false);
        if (GameObject.Find("CanvasYuans"))
            Destroy(GameObject.Find("CanvasYuans"));
    }
}
