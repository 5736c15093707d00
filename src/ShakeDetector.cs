using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Raises onShake when the phone is shaken: a sudden change of Input.acceleration against its
/// smoothed value.
/// </summary>
public class ShakeDetector : MonoBehaviour
{
    /// <summary>
    /// The squared change of acceleration, in g, that counts as a shake.
    /// </summary>
    public float shakeThreshold = 2f;

    public UnityEvent onShake = new UnityEvent();

    const float smoothing = 0.1f;
    Vector3 lowPassValue;

    void Start()
    {
        lowPassValue = Input.acceleration;
    }

    void Update()
    {
        Vector3 acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, smoothing);
        if ((acceleration - lowPassValue).sqrMagnitude >= shakeThreshold)
            onShake.Invoke();
    }
}
