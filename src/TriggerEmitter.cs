using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Raises the trigger messages of its 2D collider as events, and nothing while it is disabled.
/// </summary>
public class TriggerEmitter : MonoBehaviour
{
    public UnityEvent<Collider2D> OnTriggerEnter2d = new UnityEvent<Collider2D>();
    public UnityEvent<Collider2D> OnTriggerExit2d = new UnityEvent<Collider2D>();
    public UnityEvent<Collider2D> OnTriggerStay2d = new UnityEvent<Collider2D>();

    void OnTriggerEnter2D(Collider2D other)
    {
        if (enabled)
            OnTriggerEnter2d.Invoke(other);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (enabled)
            OnTriggerExit2d.Invoke(other);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (enabled)
            OnTriggerStay2d.Invoke(other);
    }
}
