/*
 * Draws a UI bar from a start point to an end point each frame. The points come from target
 * transforms or from the mouse, and the bar's width is converted to canvas units.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
    #region Public Variables
    public Transform startTarget;
    public Transform endTarget;
    #endregion

    #region Private Variables
    Vector2 startPos = Vector2.zero;
    Vector2 endPos = Vector2.zero;
    RectTransform canvas;
    RectTransform rt;
    #endregion

    #region Public Methods
    /// <summary>
    /// Must be called before the first LateUpdate, which reads rt and canvas.
    /// </summary>
    public Line Init(RectTransform canvas)
    {
        rt = GetComponent<RectTransform>();
        this.canvas = canvas;

        return this;
    }

    public void SetEndPosToMouse()
    {
        endPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    #endregion
    /// <summary>
    /// Runs after Update, so targets moved this frame are followed. Without targets, the last
    /// stored positions are kept.
    /// </summary>
    private void LateUpdate()
    {
        if (startTarget != null)
        {
            startPos = startTarget.position;
        }
        if (endTarget != null)
        {
            endPos = endTarget.position;
        }
        transform.position = startPos;
        // With canvas scale 0.01, a world distance of 3 gives a width of 300 canvas units.
        float distance = (WorldToCanvasPos(endPos) - WorldToCanvasPos(startPos)).magnitude;
        rt.sizeDelta = new Vector2(distance, rt.sizeDelta.y);
        transform.right = (endPos - startPos);
    }

    private Vector2 WorldToCanvasPos(Vector2 worldPos)
    {
        // Divides by the x scale only, so the canvas is treated as uniformly scaled.
        return worldPos / canvas.localScale.x;
    }
    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(endPos, 10);
    }
}
