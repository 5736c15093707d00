/*
 * _InternalExploded notifies OnExploded listeners first, then destroys the whole GameObject.
 */
using UnityEngine;
using UnityEngine.Events;

public class ExplosionFX : MonoBehaviour
{
    public UnityEvent OnExploded = new UnityEvent();

    public void _InternalExploded()
    {
        OnExploded?.Invoke();
        Destroy(gameObject);
    }
}
