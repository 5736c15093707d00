/*
 * Moves three cars across the screen in endless loops. Tapping a car shows the wrong effect on
 * that car, and tapping the button wins the level.
 */
using DG.Tweening;
using UnityEngine;

public class Level137 : MonoBehaviour
{
    public ButtonExtended btn;
    public RectTransform canvas;
    public Transform canvasUI;
    public RectTransform car1, car2, car3;

    void Start()
    {
        // The cars tween their anchored x to the canvas width over 3, 4 and 3.5 seconds.
        // SetLoops(-1) repeats forever, restarting from the start position each time.
        car1.DOAnchorPosX(canvas.sizeDelta.x, 3).SetEase(Ease.Linear).SetLoops(-1);
        car2.DOAnchorPosX(canvas.sizeDelta.x, 4).SetEase(Ease.Linear).SetLoops(-1);
        car3.DOAnchorPosX(canvas.sizeDelta.x, 3.5f).SetEase(Ease.Linear).SetLoops(-1);

        car1.GetComponent<ButtonExtended>().onPress.AddListener(() =>
        {
            // The effect is parented to the car with worldPositionStays false, so it follows the
            // moving car.
            Instantiate(GameManager.instance.wrongPrefab, car1.transform, false).transform.localScale = Vector3.one * 1;
        });

        car2.GetComponent<ButtonExtended>().onPress.AddListener(() =>
        {
            Instantiate(GameManager.instance.wrongPrefab, car2.transform, false).transform.localScale = Vector3.one * 1;
        });

        car3.GetComponent<ButtonExtended>().onPress.AddListener(() =>
        {
            Instantiate(GameManager.instance.wrongPrefab, car3.transform, false).transform.localScale = Vector3.one * 1;
        });

        btn.onPress.AddListener(() =>
        {
            btn.enabled = false;
            Instantiate(GameManager.instance.correctPrefab, btn.transform.position, Quaternion.identity, canvasUI).WinOnDestroyed();
        });
    }
}
