using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// A swipe on the item: onSwiped is raised once, until isEventSent is cleared, and each swipe
/// raises the options whose direction it follows.
/// </summary>
public class SwipeableItem : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    [Serializable]
    public class SwipeOption
    {
        public Vector2 direction = Vector2.up;
        public UnityEvent onSwiped = new UnityEvent();
    }

    /// <summary>
    /// How far the finger must move, in screen pixels, to count as a swipe.
    /// </summary>
    public float minDistance = 50f;

    /// <summary>
    /// The largest angle, in degrees, between a swipe and an option's direction.
    /// </summary>
    public float maxAngle = 45f;

    public UnityEvent onSwiped = new UnityEvent();
    public List<SwipeOption> swipeOptions = new List<SwipeOption>();
    public bool isEventSent;

    Vector2 pressPosition;
    bool swipedThisPress;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressPosition = eventData.position;
        swipedThisPress = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        var swipe = eventData.position - pressPosition;
        if (swipedThisPress || swipe.magnitude < minDistance)
            return;
        swipedThisPress = true;
        foreach (var option in swipeOptions)
        {
            if (Vector2.Angle(option.direction, swipe) <= maxAngle)
                option.onSwiped.Invoke();
        }
        if (!isEventSent)
        {
            isEventSent = true;
            onSwiped.Invoke();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
