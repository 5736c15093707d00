/*
 * Rotates a UI item around z while its ButtonExtended is held. Every frame it adds the signed
 * angle between the previous and current vectors from the item to the first touch, both in canvas
 * space. The total angle can be clamped between angleMin and angleMax.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotateableItem : MonoBehaviour
{
    [Header("Attributes")]
    public bool clampAngle;
    [Tooltip("Between 0-360")]
    public float angleMin;
    [Tooltip("Between 0-360")]
    public float angleMax;

    private Vector2 dragStartVec = Vector2.zero;

    /// <summary>
    /// The running rotation in degrees. Start and Init reset it from the transform, so Init must be
    /// called after any outside rotation change or the next drag jumps back.
    /// </summary>
    public float angle { get; private set; }
    ButtonExtended btn;
    RectTransform canvas;
    RectTransform rt;

    private Vector2 mousePosCanvas => Input.GetTouch(0).position.ScreenToCanvasPoint(canvas);

    private void Start()
    {
        rt = GetComponent<RectTransform>();
        // The canvas is found by the object name "Canvas", so the scene needs an object with that
        // exact name.
        canvas = GameObject.Find("Canvas").GetComponent<RectTransform>();
        btn = GetComponent<ButtonExtended>();
        angle = transform.localRotation.eulerAngles.z;
        btn.onPress.AddListener(() =>
        {
            // Recording the press vector makes the first frame's turn relative to where the touch
            // began.
            dragStartVec = mousePosCanvas - rt.anchoredPosition;
        });
    }

    public void Init()
    {
        angle = transform.localRotation.eulerAngles.z;
    }

    void Update()
    {
        print(angle);
        if (btn.isPressing)
        {
            var dragVec = mousePosCanvas - rt.anchoredPosition;
            // For example, a start vector of (1,0) and a current one of (0,1) give +90, which
            // turns the item 90 degrees counterclockwise.
            var dragAngle = Vector2.SignedAngle(dragStartVec, dragVec);
            
            angle += dragAngle;
            if (clampAngle)
            {
                // With a negative minimum, the angle is passed through ClampAngle_180 before the
                // limits are compared.
                if (angleMin < 0)
                {
                    angle = angle.ClampAngle_180();
                }
                if (angle < angleMin)
                {
                    angle = angleMin;
                }else if (angle > angleMax)
                {
                    angle = angleMax;
                }
            }

            transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
            // Resetting the reference makes the next frame measure only new movement, not the
            // whole drag again.
            dragStartVec = dragVec;
        }
    }

    /// <summary>
    /// Reset runs when the component is added or reset in the editor, and it adds a ButtonExtended
    /// if the object has none.
    /// </summary>
    void Reset()
    {
        btn = GetComponent<ButtonExtended>();
        if (btn == null)
        {
            btn = gameObject.AddComponent<ButtonExtended>();
        }
    }
}
