/*
 * Runs a one-screen reward flow. Start picks a coin reward, shows it on every pack label and wires
 * the buttons. Tapping a pack locks all three, records which one was tapped and asks ADManager for
 * an ad; a true result goes on to GameManager.ShowRewarded. AdWatched then reveals the recorded
 * pack and later brings in the collect button, which adds the coins and opens the next level. The
 * no-thanks text skips straight to the next level.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Obdatec;
using Obdatec.Extend;

public class BonusPanel : MonoBehaviour
{
    public Button pack1;
    public Button pack2;
    public Button pack3;
    public TextMeshProUGUI noThanksButton;
    public Button collectButton;
    public TextMeshProUGUI[] rewardTextField;

    /// <summary>
    /// Only one of these is ever set, because the first pack tap turns all three buttons off;
    /// AdWatched checks them in order to pick the pack to reveal.
    /// </summary>
    bool pack1Clicked;
    bool pack2Clicked;
    bool pack3Clicked;

    int reward;

    bool adWatched;

    public static BonusPanel instance;
    void Start()
    {
        instance = this;

        // The first visit stores the key and gives a fixed 50; later visits draw 20, 25 or 30,
        // e.g. r = 0.5 falls in the second band and gives 25.
        if(PlayerPrefs.HasKey("BonusSceneClaimed"))
        {
            float r = UnityEngine.Random.value;

            if (r < 0.33f)
                reward = 20;
            else if (r < 0.66f)
                reward = 25;
            else
                reward = 30;
        }
        else
        {
            PlayerPrefs.SetInt("BonusSceneClaimed", 1);
            reward = 50;
        }

        for (int i = 0; i < rewardTextField.Length; i++)
        {
            rewardTextField[i].text = "x"+ reward.ToString();
        }

        collectButton.gameObject.SetActive(false);
        collectButton.onClick.AddListener(() =>
        {
            // The button turns itself off first, so a second tap during the wait cannot add the
            // reward twice.
            collectButton.interactable = false;
            GameManager.instance.coins += reward;
            AudioManager.instance.PlaySound(AudioManager.SoundType.dailyGift);
            this.WaitAndDo(1f, () => GameManager.instance.OpenLevel(GameManager.instance.currentLevel + 1));
        });

        noThanksButton.gameObject.SetActive(false);
        // If AdWatched has already run when this delayed action fires, the no-thanks text stays
        // hidden; otherwise it fades from transparent to opaque black over half a second.
        this.WaitAndDo(2f, ()=>
        {
            if (adWatched)
                return;

            noThanksButton.gameObject.SetActive(true);
            noThanksButton.color = new Color(0, 0, 0, 0);
            noThanksButton.DOColor(new Color(0, 0, 0, 1), 0.5f);
        });
        Button noThanksButtonButton = noThanksButton.GetComponent<Button>();
        noThanksButtonButton.onClick.AddListener(() =>
        {
            noThanksButtonButton.interactable = false;
            Continue();
        });


        pack1.onClick.AddListener(() =>
        {
            pack1.interactable = false;
            pack2.interactable = false;
            pack3.interactable = false;
            pack1Clicked = true;
            ADManager.Instance.OpenAd("double_mfzs", AdCallBack);
        });
        pack2.onClick.AddListener(() =>
        {
            pack1.interactable = false;
            pack2.interactable = false;
            pack3.interactable = false;
            pack2Clicked = true;
            ADManager.Instance.OpenAd("double_mfzs", AdCallBack);
        });
        pack3.onClick.AddListener(() =>
        {
            pack1.interactable = false;
            pack2.interactable = false;
            pack3.interactable = false;
            pack3Clicked = true;
            ADManager.Instance.OpenAd("double_mfzs", AdCallBack);
        });

    }

    void AdCallBack(bool success)
    {
        Debug.Log("isTrue" + success);
        // A false result returns here and leaves all three packs locked, so no-thanks is then the
        // only way forward.
        if (success==false)
        {
            return;
        }
        GameManager.instance.ShowRewarded();

    }

    public void AdWatched()
    {
        Debug.Log("11111");
        adWatched = true;
        noThanksButton.gameObject.SetActive(false);

        if(pack1Clicked)
        {
            Debug.Log("2222");
            // Moving the chosen pack to the end of its parent draws it above the other two.
            pack1.transform.SetAsLastSibling();
            pack1.GetComponent<Animator>().Play("clicked");
            // The other packs' Animators are turned off so they stop driving the transforms that
            // the scale tweens shrink to zero.
            pack2.GetComponent<Animator>().enabled = false;
            pack3.GetComponent<Animator>().enabled = false;

            pack2.transform.DOScale(0, 0.5f);
            pack3.transform.DOScale(0, 0.5f);

        }
        else if(pack2Clicked)
        {
            Debug.Log("3333");
            pack2.transform.SetAsLastSibling();
            pack2.GetComponent<Animator>().Play("clicked");
            pack1.GetComponent<Animator>().enabled = false;
            pack3.GetComponent<Animator>().enabled = false;

            pack1.transform.DOScale(0, 0.5f);
            pack3.transform.DOScale(0, 0.5f);

        }
        else if(pack3Clicked)
        {
            Debug.Log("44444");
            pack3.transform.SetAsLastSibling();
            pack3.GetComponent<Animator>().Play("clicked");
            pack2.GetComponent<Animator>().enabled = false;
            pack1.GetComponent<Animator>().enabled = false;

            pack2.transform.DOScale(0, 0.5f);
            pack1.transform.DOScale(0, 0.5f);

        }

    
        // The collect button later pops in from zero to 1.5 scale with an overshooting ease.
        this.WaitAndDo(2.5f, () =>
        {
            Debug.Log("55555");
            collectButton.gameObject.SetActive(true);
            collectButton.transform.localScale = Vector3.zero;
            collectButton.transform.DOScale(1.5f, 0.5f).SetEase(Ease.OutBack);
        }); 
    }




void Continue()
    {
        GameManager.instance.OpenLevel(GameManager.instance.currentLevel + 1);
    }
}
