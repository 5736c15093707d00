/*
 * Turns EventSystem pointer callbacks on a UI object into inspector-assignable events. Press and
 * release each fire a plain event and then one carrying the PointerEventData, and isPressing is
 * true between a press and its release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonExtended : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// When false, every handler returns before touching isPressing or firing any event.
    /// </summary>
    public bool interactable = true;

    public UnityEvent onPress = new UnityEvent();
    public UnityEvent onRelease = new UnityEvent();
    public UnityEvent onEnter = new UnityEvent();
    public UnityEvent onExit = new UnityEvent();
    public UnityEvent<PointerEventData> onPressExtended = new PointerEvent();
    public UnityEvent<PointerEventData> onReleaseExtended = new PointerEvent();

    public bool isPressing { get; private set; }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        if (!interactable)
            return;

        isPressing = true;
        onPress?.Invoke();
        onPressExtended?.Invoke(eventData);
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        if (!interactable)
            return;

        onEnter?.Invoke();
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        if (!interactable)
            return;

        onExit?.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!interactable)
            return;

        isPressing = false;
        onRelease?.Invoke();
        onReleaseExtended?.Invoke(eventData);
    }
}

/// <summary>
/// Concrete non-generic type used to create the two extended events.
/// </summary>
public class PointerEvent : UnityEvent<PointerEventData> { }
