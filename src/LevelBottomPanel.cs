/*
 * Sets up the bottom bar of a level screen. Awake places the bar by screen aspect, wires the hint,
 * gift, ad and skip buttons to open their panels, and starts two endless bounce coroutines plus a
 * delayed looping pulse on the hint button's parent. Start fills the cost labels from the static
 * costs of the hint and skip panels, which happens only after every Awake has run.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelBottomPanel : MonoBehaviour
{
    public Button hintButton;
    public Button giftButton;
    public Button adButton;
    public Button skipButton;
    public TMPro.TextMeshProUGUI hintCostField;
    public TMPro.TextMeshProUGUI skipCostField;

    private void Awake()
    {
        Debug.Log("LevelBottomPanelAwake");
        // Integer division: 2400/1080 gives 2 and places the bar at y -690, while 1920/1080 gives
        // 1 and places it at -640.
        if (Screen.height / Screen.width >= 2)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector3(GetComponent<RectTransform>().anchoredPosition.x, -690, 0);
        }
        else if (Screen.height / Screen.width < 2)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector3(GetComponent<RectTransform>().anchoredPosition.x, -640, 0);
        }
        // Starts the looping hint pulse after 5 seconds; the string must match the method name
        // ScaleHintBtn exactly.
        Invoke("ScaleHintBtn", 5f);

        IsAdReady.Instance.IsReady("dj_mfzs", adButton.gameObject);

        hintButton.onClick.AddListener(() =>
        {
            ShowHintPanel.instance?.Open();
        });
        giftButton.onClick.AddListener(() =>
        {
            GiftPanel.instance?.Open();
            SpawnYuansCanvas();
        });
        adButton.onClick.AddListener(() =>
        {
            WatchAdPanel.instance?.Open(WatchAdPanel.Source.c_rewarded_play_screen);
        });
        skipButton.onClick.AddListener(() =>
        {
            SkipLevelPanel.instance?.Open();
        });

        StartCoroutine(BounceTransform(skipButton.transform, 120));
        StartCoroutine(BounceTransform(hintButton.transform, 60));
    }

    /// <summary>
    /// Replaces any active CanvasYuans with a fresh copy from Resources, names it so the next Find
    /// matches it, and moves it to the end of its sibling order.
    /// </summary>
    void SpawnYuansCanvas()
    {
        if (GameObject.Find("CanvasYuans"))
            Destroy(GameObject.Find("CanvasYuans"));
        GameObject newYuans = Instantiate(Resources.Load<GameObject>("CanvasYuans"));
        newYuans.name = "CanvasYuans";
        newYuans.transform.SetAsLastSibling();
    }
    /// <summary>
    /// Uses the same replace-then-spawn pattern for yuans, parented under the bg child of the
    /// active GiftPanel at (0, 600); SpawnYuansInSkip does the same under SkipLevelPanel.
    /// </summary>
    void SpawnYuans()
    {
        if (GameObject.Find("yuans"))
            Destroy(GameObject.Find("yuans"));
        GameObject newYuans = Instantiate(Resources.Load<GameObject>("yuans"));
        newYuans.name = "yuans";
        Debug.Log(transform.parent.Find("GiftPanel").transform);
        newYuans.transform.SetParent(GameObject.Find("GiftPanel").transform.Find("bg"));
        newYuans.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 600f);
    }

    void SpawnYuansInSkip()
    {
        if (GameObject.Find("yuans"))
            Destroy(GameObject.Find("yuans"));
        GameObject newYuans = Instantiate(Resources.Load<GameObject>("yuans"));
        newYuans.name = "yuans";
        Debug.Log(transform.parent.Find("SkipLevelPanel").transform);
        newYuans.transform.SetParent(GameObject.Find("SkipLevelPanel").transform.Find("bg"));
        newYuans.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 600f);
    }


    private void Start()
    {
        hintCostField.text = "X" + ShowHintPanel.cost.ToString();
        skipCostField.text = "X" + SkipLevelPanel.cost.ToString();
    }

    void ScaleHintBtn()
    {
        float scaleValue = .8f;
        float timeToScale = 3f;
        // Scales the hint button's parent to 0.8 over 3 s and back to 1 over 3 s, repeating
        // forever.
        DOTween.Sequence().Append(hintButton.transform.parent
        .DOScale(new Vector3(scaleValue, scaleValue, scaleValue), timeToScale))
        .Append(hintButton.transform.parent
        .DOScale(new Vector3(1f, 1f, 1f), timeToScale))
        .SetLoops(-1);
    }

    /// <summary>
    /// Every time seconds, scales t toward 1.15 and back twice (four 0.25 s yoyo legs, 1 s in all),
    /// ending at its starting scale; the loop ends only when Unity stops the coroutine along with
    /// this object.
    /// </summary>
    IEnumerator BounceTransform(Transform t, float time)
	{
        while(true)
        {
            yield return new WaitForSeconds(time);
            t.DOScale(1.15f, 0.25f).SetLoops(4, LoopType.Yoyo);
        }
    }

}
