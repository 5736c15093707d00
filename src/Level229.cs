/*
 * Five buttons each light a set number of balls from their own array: 4, 2, 2, 1 and 1. One ball
 * lights every 0.4 s, and balls already on are skipped. The wait flag lets only one press run at a
 * time, and every pressed button stays disabled. Once all five are used, the level is won if every
 * child of allBallsT is active. Otherwise the wrong prefab appears, and Res turns every ball off
 * and re-enables the buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level229 : MonoBehaviour
{
    public AudioClip ses;
    public ButtonExtended button4, button2_1, button2_2, button1_1, button1_2;
    public GameObject[] b4Balls, b21Balls, b22Balls, b11Balls, b12Balls;
    public Transform allBallsT;

    /// <summary>
    /// Presses that arrive while a coroutine is running are dropped, not queued.
    /// </summary>
    private bool wait = false;
    private GameObject[] allBalls;

    void Start()
    {
        button4.onPress.AddListener(() => { ButtonAction(4, b4Balls, button4); });
        button2_1.onPress.AddListener(() => { ButtonAction(2, b21Balls, button2_1); });
        button2_2.onPress.AddListener(() => { ButtonAction(2, b22Balls, button2_2); });
        button1_1.onPress.AddListener(() => { ButtonAction(1, b11Balls, button1_1); });
        button1_2.onPress.AddListener(() => { ButtonAction(1, b12Balls, button1_2); });

        allBalls = new GameObject[10];
        for(int i = 0; i < allBallsT.childCount; i++)
        {
            // Collects every child of allBallsT, which is the full set checked for success.
            allBalls[i] = allBallsT.GetChild(i).gameObject;
        }
    }

    void ButtonAction(int cnt, GameObject[] balls, ButtonExtended btn)
    {
        if(!wait)
            StartCoroutine(_Action(cnt, balls, btn));
    }

    IEnumerator _Action(int cnt, GameObject[] balls, ButtonExtended btn)
    {
        wait = true;
        btn.interactable = false;

        // Ball arrays may share balls, so active ones are passed over. For example, if button2_1's
        // first ball is already on, it lights the next two inactive ones; if the array runs out
        // first, it lights fewer than cnt.
        for(int i = 0; i < balls.Length; i++)
        {
            if(!balls[i].activeSelf)
            {
                // The wait comes before each ball, so a press of button4 lighting four balls takes
                // 1.6 s.
                yield return new WaitForSeconds(0.4f);
                balls[i].SetActive(true);
                ses.Play();
                if (--cnt == 0)
                    break;             
            }
        }

        wait = false;
        // Runs after every press, but acts only once all five buttons are disabled.
        CheckSuccess();
    }

    void CheckSuccess()
    {
        if (!button4.interactable && !button2_1.interactable && !button2_2.interactable && !button1_1.interactable && !button1_2.interactable)
        {
            foreach(GameObject g in allBalls)
            {
                if(!g.activeSelf)
                {
                    this.WaitAndDo(0.3f, () =>
                    {
                        Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(()=>Res());
                    });

                    // One dark ball is enough to fail; the return skips the win branch.
                    return;
                }
            }

            this.WaitAndDo(1f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });

        }
    }

    void Res()
    {
        foreach(GameObject g in allBalls)
        {
            g.SetActive(false);
        }

        button4.interactable = true;
        button2_1.interactable = true;
        button2_2.interactable = true;
        button1_1.interactable = true;
        button1_2.interactable = true;
    }
}
