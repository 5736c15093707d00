using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Raises onSwiped for each swipe on the item, once a press.
/// </summary>
public class SwipeableItemV2 : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    /// <summary>
    /// How far the finger must move, in screen pixels, to count as a swipe.
    /// </summary>
    public float minDistance = 50f;

    public UnityEvent onSwiped = new UnityEvent();

    Vector2 pressPosition;
    bool swipedThisPress;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressPosition = eventData.position;
        swipedThisPress = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (swipedThisPress || (eventData.position - pressPosition).magnitude < minDistance)
            return;
        swipedThisPress = true;
        onSwiped.Invoke();
    }
}
