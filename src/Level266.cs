/*
 * Makes each animal bob 25 units up and back forever, with a random start delay of up to one
 * second so they move out of step, and wins once every button has been pressed.
 */
using UnityEngine;
using DG.Tweening;


public class Level266 : MonoBehaviour
{

    public ButtonExtended[] buttons;
    public RectTransform[] animals;


    private int count;


    void Start()
    {
        foreach (var item in animals)
        {
            item.DOAnchorPosY(25f, 1f)
            .SetLoops(-1, LoopType.Yoyo)
            .SetRelative()
            .SetEase(Ease.InOutQuad)
            .SetId(item.transform)
            .SetDelay(Random.value);
        }

        foreach (var item in buttons)
        {
            item.onPress.AddListener(() =>
            {
                // The button is turned off and its first child shown, so each button counts once
                // toward buttons.Length.
                item.interactable = false;
                AudioManager.PlaySnap();
                item.transform.GetChild(0).gameObject.SetActive(true);
                count++;
                if (count == buttons.Length)
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                }
            });
        }
    }
}
