/*
 * Lets the player tag four fruit buttons in any order, then checks that order on submit. Each
 * click handler takes the next index from the shared counter lastNum, shows marker
 * numbers[lastNum] on that button and stores the index in the button's own selection field. Submit
 * hides all markers and compares the four stored indices with one fixed order. A match locks
 * submit and passes the level when the correct effect is destroyed; a mismatch shows the wrong
 * effect and clears every selection, so tagging restarts from 0.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Level132 : MonoBehaviour
{
    public Transform[] numbers;
    public Button elma, kiraz, muz, uzum, submit;

    /// <summary>
    /// -1 means the button is not tagged yet; otherwise the value is the 0-based position in which
    /// it was clicked.
    /// </summary>
    int elmaSel = -1, kirazSel = -1, muzSel = -1, uzumSel = -1;
    /// <summary>
    /// Index of the next marker to show; it runs 0 to 3, and at 4 the lastNum &lt; 4 guard refuses
    /// further tags.
    /// </summary>
    int lastNum = 0;

    void Start()
    {
        elma.onClick.AddListener(() =>
        {
            if (lastNum < 4 && elmaSel == -1)
            {
                elmaSel = lastNum;
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                numbers[lastNum].gameObject.SetActive(true);
                numbers[lastNum].transform.position = elma.transform.position;
                lastNum++;
            }
        });

        kiraz.onClick.AddListener(() =>
        {
            if (lastNum < 4 && kirazSel == -1)
            {
                kirazSel = lastNum;
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                numbers[lastNum].gameObject.SetActive(true);
                numbers[lastNum].transform.position = kiraz.transform.position;
                lastNum++;
            }
        });

        muz.onClick.AddListener(() =>
        {
            if (lastNum < 4 && muzSel == -1)
            {
                muzSel = lastNum;
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                numbers[lastNum].gameObject.SetActive(true);
                numbers[lastNum].transform.position = muz.transform.position;
                lastNum++;
            }
        });

        uzum.onClick.AddListener(() =>
        {
            if (lastNum < 4 && uzumSel == -1)
            {
                uzumSel = lastNum;
                AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
                numbers[lastNum].gameObject.SetActive(true);
                numbers[lastNum].transform.position = uzum.transform.position;
                lastNum++;
            }
        });

        submit.onClick.AddListener(() =>
        {
            for (int i = 0; i < numbers.Length; i++)
            {
                numbers[i].gameObject.SetActive(false);
            }
            // Required order is elma, kiraz, muz, uzum: clicking them in that order stores 0, 1,
            // 2, 3 and passes.
            if (muzSel == 2 && uzumSel == 3 && elmaSel == 0 && kirazSel == 1)
            {
                submit.interactable = false;
                Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform).OnDestroyed(() =>
                {
                    GameManager.instance.LevelPassed();
                });
            }
            else
            {
                Instantiate(GameManager.instance.wrongPrefab, transform.position, Quaternion.identity, transform);
                // Resetting lastNum along with the selections lets all four buttons be tagged
                // again from marker 0.
                elmaSel = kirazSel = muzSel = uzumSel = -1;
                lastNum = 0;
            }
        });
    }
}
