/*
 * Labels each button with a letter and gives it a click sound. Only the trigger matching the
 * current language is wired to the win. When a Player-tagged collider enters that trigger, the
 * loose object is hidden and its placed counterpart shown, a snap plays, and the win prefab
 * appears half a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

public class Level114 : MonoBehaviour
{
    public Button[] buttons;

    public TriggerEmitter g_en;
    public GameObject gPlaced_en;

    public TriggerEmitter g_tr;
    public GameObject gPlaced_tr;

    public TriggerEmitter g_de;
    public GameObject gPlaced_de;
    
    void Start()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            GameObject go = new GameObject("text");
            var tmp = go.AddComponent<TextMeshProUGUI>();
            // 65 is 'A', so button 0 reads A, button 1 reads B, button 2 reads C, and so on.
            tmp.text = ((char)(65+i)).ToString();
            tmp.color = Color.black;
            tmp.fontSize = 80;
            tmp.alignment = TextAlignmentOptions.CenterGeoAligned;
            // Passing false keeps the label's local layout relative to the button instead of
            // preserving its world position.
            go.transform.SetParent(buttons[i].transform, false);

            buttons[i].onClick.AddListener(() => {
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            });
        }

        // Emitters for the other languages get no listener, so touching them does nothing. If the
        // language is none of the three, no win path is wired.
        if (Strings.curLang == Strings.Language.EN)
        {
            g_en.OnTriggerEnter2d.AddListener((Collider2D coll) =>
            {
                if (coll.CompareTag("Player"))
                {
                    AudioManager.PlaySnap();
                    g_en.gameObject.SetActive(false);
                    gPlaced_en.SetActive(true);

                    this.WaitAndDo(0.5f, () =>{
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                }
            });
        }

        if (Strings.curLang == Strings.Language.TR)
        {
            g_tr.OnTriggerEnter2d.AddListener((Collider2D coll) =>
            {
                if (coll.CompareTag("Player"))
                {
                    AudioManager.PlaySnap();
                    g_tr.gameObject.SetActive(false);
                    gPlaced_tr.SetActive(true);

                    this.WaitAndDo(0.5f, () =>{
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                }
            });
        }

        if (Strings.curLang == Strings.Language.DE)
        {
            g_de.OnTriggerEnter2d.AddListener((Collider2D coll) =>
            {
                if (coll.CompareTag("Player"))
                {
                    AudioManager.PlaySnap();
                    g_de.gameObject.SetActive(false);
                    gPlaced_de.SetActive(true);

                    this.WaitAndDo(0.5f, () =>{
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                }
            });
        }
    }
}
