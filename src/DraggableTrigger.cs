/*
 * Mouse-drags an object that has a collider through world space, firing events at press and
 * release.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class DraggableTrigger : MonoBehaviour
{
    public UnityEvent DragStartedEvent = new UnityEvent();
    public UnityEvent DragEndedEvent = new UnityEvent();

    Camera cam;

    Vector3 offset = Vector3.zero;

    void Start()
    {
        cam = Camera.main;
    }

    private void OnMouseDown()
    {
        DragStartedEvent?.Invoke();
        // Storing the gap, z included, keeps the grab point and the object's depth while
        // OnMouseDrag adds it back each frame.
        offset = transform.position - cam.ScreenToWorldPoint(Input.mousePosition);
       
    }

    private void OnMouseDrag()
    {
        transform.position = offset + cam.ScreenToWorldPoint(Input.mousePosition);
    }

    private void OnMouseUp()
    {
        DragEndedEvent?.Invoke();
    }
}
