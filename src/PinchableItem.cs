using UnityEngine;

/// <summary>
/// Scales its object with a two-finger pinch while enabled.
/// </summary>
public class PinchableItem : MonoBehaviour
{
    public float minScale = 0.5f;
    public float maxScale = 3f;

    void Update()
    {
        if (Input.touchCount != 2)
            return;
        Touch a = Input.GetTouch(0), b = Input.GetTouch(1);
        float before = Vector2.Distance(a.position - a.deltaPosition, b.position - b.deltaPosition);
        float now = Vector2.Distance(a.position, b.position);
        if (before <= 0f)
            return;
        float scale = Mathf.Clamp(transform.localScale.x * now / before, minScale, maxScale);
        transform.localScale = new Vector3(scale, scale, transform.localScale.z);
    }
}
