/*
 * Moves faceR by twice the dragged line's anchored position until the line's trigger fires, then
 * snaps both to faceL and wins.
 */
using UnityEngine;
using UnityEngine.Events;

public class Level286 : MonoBehaviour
{
    public RectTransform line;
    public RectTransform faceR;
    private Vector2 faceRStartPos = Vector2.zero;
    public RectTransform faceL;

    private void Start() {
        faceRStartPos = faceR.anchoredPosition;

        line.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener(delegate(Collider2D coll) {
            line.GetComponent<TriggerEmitter>().enabled = false;
            line.GetComponent<DraggableItem>().enabled = false;

            faceR.anchoredPosition = faceL.anchoredPosition;
            line.anchoredPosition = faceL.anchoredPosition;

            AudioManager.PlaySnap();

            this.WaitAndDo(1,delegate {
                Instantiate(GameManager.instance.correctPrefab,transform).WinOnDestroyed();
            });
        });
    }

    /// <summary>
    /// With line at (10,-5), faceR sits at its start plus (20,-10). Once the trigger disables the
    /// drag, this early return keeps the snapped positions from being overwritten.
    /// </summary>
    private void LateUpdate() {
        if (!line.GetComponent<DraggableItem>().enabled) return;
        faceR.anchoredPosition = new Vector2(faceRStartPos.x + line.anchoredPosition.x*2,faceRStartPos.y + line.anchoredPosition.y*2);
    }
}
