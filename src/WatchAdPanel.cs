/*
 * The watch-ad panel over a level, opened by the bottom panel's ad button. Its watch button reports
 * where the panel was opened from and plays the rewarded "dj_mfzs" ad through ADManager; when the
 * ad succeeds the player gets reward coins and the panel closes.
 */
using Obdatec;
using UnityEngine;
using UnityEngine.UI;

public class WatchAdPanel : MonoBehaviour
{
    /// <summary>
    /// Where the panel was opened from, sent to analytics as the event name.
    /// </summary>
    public enum Source
    {
        c_rewarded_play_screen
    }

    public static WatchAdPanel instance;

    public int reward = 20;

    public Button watchButton;
    public Button closeButton;

    Source source;

    void Awake()
    {
        instance = this;
        watchButton.onClick.AddListener(Watch);
        closeButton.onClick.AddListener(Close);
        gameObject.SetActive(false);
    }

    public void Open(Source source)
    {
        this.source = source;
        gameObject.SetActive(true);
    }

    void Watch()
    {
        GameTJ.CustomEvent(source.ToString());
        ADManager.Instance.OpenAd("dj_mfzs", success =>
        {
            if (!success)
                return;
            GameManager.instance.coins += reward;
            AudioManager.instance.PlaySound(AudioManager.SoundType.getCouns);
            Close();
        });
    }

    void Close()
    {
        gameObject.SetActive(false);
    }
}
