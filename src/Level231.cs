/*
 * Wins the level when the star is released at or above startMinPos: the star image is hidden,
 * starSwiped is shown, and the horse's sad eye fades out while the happy eye and both wings fade
 * in over half a second. The dal item can be dragged freely but tweens back to its saved starting
 * point on release.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level231 : MonoBehaviour
{
    public DraggableItem star;
    public Transform startMinPos;
    public GameObject starSwiped;

    public Image horseSadEye, horseHappyEye, backWing, frontWing;

    public DraggableItem dal;

    private Vector2 dalPos = Vector2.zero;
    #region Unity Methods
    private void Start()
    {
        dalPos = dal.transform.position;
        // The return tween is tagged with dal as its id, so killing by that id stops a return in
        // progress and it cannot pull against a new drag.
        dal.DragStartedEvent.AddListener(() => DOTween.Kill(dal));
        dal.DragEndedEvent.AddListener(() =>
        {
            DOTween.Kill(dal);
            dal.transform.DOMove(dalPos, 1f).SetId(dal);
        });

        star.DragEndedEvent.AddListener(() =>
        {
            // A release below startMinPos changes nothing, so the star can be tried again.
            if (star.transform.position.y < startMinPos.position.y)
                return;

            star.GetComponent<Image>().enabled = false;
            starSwiped.SetActive(true);

            horseSadEye.DOColor(new Color(1, 1, 1, 0), .5f).SetEase(Ease.Linear);
            horseHappyEye.DOColor(new Color(1, 1, 1, 1), .5f).SetEase(Ease.Linear);
            backWing.DOColor(new Color(1, 1, 1, 1), .5f).SetEase(Ease.Linear);
            frontWing.DOColor(new Color(1, 1, 1, 1), .5f).SetEase(Ease.Linear);

            this.WaitAndDo(1f, () => Instantiate(
                GameManager.instance.correctPrefab, transform).WinOnDestroyed()); ;

        });
    }
    #endregion
}
