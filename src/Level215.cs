/*
 * Ten buttons must be pressed in index order before a countdown of timerMax seconds runs out. Each
 * correct press hides that button. A wrong press or a timeout calls Res, which shows every button
 * again, restarts the timer and undoes a swap of the seventh and eighth buttons' places. Pressing
 * index 9 stops the timer and wins.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level215 : MonoBehaviour
{
    public AudioClip timerSound;

    public TextMeshProUGUI timerText;

    public ButtonExtended[] btns;

    public float timerMax = 5;

    float timer;
    int lastClickedButton = -1;
    bool over;

    /// <summary>
    /// Start positions of btns[6] and btns[7], kept so Res can undo the swap made after index 5.
    /// </summary>
    Vector2 pos7 = Vector2.zero, pos8 = Vector2.zero;

    void Start()
    {
        pos7 = btns[6].GetComponent<RectTransform>().position;
        pos8 = btns[7].GetComponent<RectTransform>().position;
        
        timer = timerMax;

        for (int i = 0; i < btns.Length; i++)
        {
            int curInd = i;
            ButtonExtended btn = btns[i];
            btn.onPress.AddListener(() =>
            {
                // Only the button after the last one pressed counts; lastClickedButton starts at
                // -1, so index 0 must come first.
                if (lastClickedButton == curInd - 1)
                {
                    btn.gameObject.SetActive(false);
                    lastClickedButton= curInd;
                }
                else
                {
                    Res();
                    return;
                }

                // Pressing index 5 swaps where the seventh and eighth buttons stand.
                if (curInd == 5)
                {
                    btns[6].transform.position = (Vector3)pos8;
                    btns[7].transform.position = (Vector3)pos7;
                }

                if (curInd == 9)
                {
                    over = true;
                    this.WaitAndDo(1f, () =>
                    {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                }
                
            });
        }
    }

    void Res()
    {
        btns[6].GetComponent<RectTransform>().position = (Vector3)pos7;
        btns[7].GetComponent<RectTransform>().position = (Vector3)pos8;

        Instantiate(GameManager.instance.wrongPrefab, transform);
        foreach (var item in btns)
        {
            item.gameObject.SetActive(true);
        }
        timer = timerMax;
        lastClickedButton = -1;
    }

    void Update()
    {
        // After the last button the countdown stops, so no reset can follow the win.
        if (over) return;

        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            Res();
            return;
        }
        // The ceiling shows 5 for 4.2 s left, so the text changes, and the tick plays, once per
        // whole second.
        string ts = Mathf.CeilToInt(timer).ToString();
        if (timerText.text != ts)
        {
            timerSound.Play();
            timerText.text = ts;
        }
    }
}
