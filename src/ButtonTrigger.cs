/*
 * Forwards Unity's built-in mouse messages, which need a collider on this object, to four
 * inspector events; unlike ButtonExtended, it has no interactable switch or press state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonTrigger : MonoBehaviour
{
    public UnityEvent onPress = new UnityEvent();
    public UnityEvent onEnter = new UnityEvent();
    public UnityEvent onRelease = new UnityEvent();
    public UnityEvent onExit = new UnityEvent();

    void OnMouseDown()
    {
        onPress?.Invoke();
    }

    void OnMouseUp()
    {
        onRelease?.Invoke();
    }

    void OnMouseEnter()
    {
        onEnter?.Invoke();
    }

    void OnMouseExit()
    {
        onExit?.Invoke();
    }
}
