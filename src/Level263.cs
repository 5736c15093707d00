/*
 * Counts apple presses across three stages, showing the next stage when the running count reaches
 * 3 and then 8, and winning at 18. A press on any other fruit resets everything through Res and
 * shows the wrong prefab.
 */
using UnityEngine;


public class Level263 : MonoBehaviour
{

    public AudioClip ses;
    public GameObject[] stages;
    public ButtonExtended[] apples;
    public ButtonExtended[] otherFruits;


    private int count;


    void Start()
    {
        foreach (var item in apples)
        {
            item.onPress.AddListener(() =>
            {
                ses.Play();
                item.gameObject.SetActive(false);
                // count is not reset between stages, so stage one needs 3 apples, stage two 5 more
                // and stage three 10 more.
                count++;

                if (stages[0].activeSelf && count == 3)
                {
                    stages[0].SetActive(false);
                    stages[1].SetActive(true);
                }
                else if (stages[1].activeSelf && count == 8)
                {
                    stages[1].SetActive(false);
                    stages[2].SetActive(true);
                }
                else if (stages[2].activeSelf && count == 18)
                {
                    foreach (var item2 in otherFruits)
                    {
                        // The other fruits are locked on a win, so a late wrong press cannot reset
                        // the finished level.
                        item2.interactable = false;
                    }

                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                }
            });
        }

        foreach (var item in otherFruits)
        {
            item.onPress.AddListener(() =>
            {
                this.Res();
                Instantiate(GameManager.instance.wrongPrefab, transform);
            });
        }
    }

    private void Res()
    {
        // Every apple hidden by earlier presses is shown again, so counting restarts from zero
        // with all stages back at the first.
        count = 0;
        stages[0].SetActive(true);
        stages[1].SetActive(false);
        stages[2].SetActive(false);

        foreach (var item in apples)
        {
            item.gameObject.SetActive(true);
        }
        foreach (var item in otherFruits)
        {
            item.gameObject.SetActive(true);
        }
    }

}
