/*
 * Draggable truck that wins on its first trigger contact. While being dragged, a two-finger pinch
 * resizes it. Update compares the current distance between the two touches with a baseline taken
 * at the pinch start, and scales from the scale stored at that moment.
 */
using UnityEngine;

public class Level30_truck : MonoBehaviour
{
    private DraggableItem DraggableItem;
    private float initialFingersDistance;
    private Vector3 initialScale;
    private bool over = false;
    /// <summary>
    /// Per-axis scale limits during a pinch.
    /// </summary>
    private float scaleMin = 0.4f;
    private float scaleMax = 1.5f;
    void Start()
    {
        DraggableItem = GetComponent<DraggableItem>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (over)
            return;

        // Set before spawning the mark, so later trigger entries do nothing.
        over = true;
        Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform.parent).OnDestroyed(() =>
        {
            GameManager.instance.LevelPassed();
        });
    }
    void Update()
    {
        if (DraggableItem.dragging)
        {
            // Any touch count other than two pauses scaling but keeps the baseline.
            if (Input.touches.Length != 2)
                return;

            Touch touch0 = Input.touches[0];
            Touch touch1 = Input.touches[1];

            // A new finger landing, or a pinch with no baseline yet, sets the baseline, so the
            // scale is always relative to the pinch start. Example: fingers from 200 to 300 apart
            // on scale 1 gives 1.5, clamped to 0.4 to 1.5.
            if (touch0.phase == TouchPhase.Began || touch1.phase == TouchPhase.Began || initialFingersDistance == 0)
            {
                initialFingersDistance = Vector2.Distance(touch0.position, touch1.position);
                initialScale = transform.localScale;
            }
            else if (touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved)
            {
                // Ratio of the current finger distance to the baseline.
                float pinchAmount = Vector2.Distance(touch0.position, touch1.position) / initialFingersDistance;
                transform.localScale = new Vector3(
                       Mathf.Clamp(initialScale.x * pinchAmount, scaleMin, scaleMax),
                      Mathf.Clamp(initialScale.y * pinchAmount, scaleMin, scaleMax)
                );
            }
        }
        else
            initialFingersDistance = 0;
    }
}
