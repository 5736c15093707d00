/*
 * Snaps the kulak part onto a Level8_KulakPos target. While the part is inside one, LateUpdate
 * holds the child sprite on the target as the root follows the drag. When the drag ends, the root
 * is moved to the sprite so the part stays put. Entering or leaving a target reports the state to
 * Level8.
 */
using UnityEngine;
using UnityEngine.Events;

public class Level8_Kulak : MonoBehaviour {

    private Transform sprite;
    private Transform snapped;
    private DraggableItem draggable;

    private void Awake() {
        sprite = transform.GetChild(0);
        draggable = GetComponent<DraggableItem>();
        draggable.DragEndedEvent.AddListener(() => {
            if(snapped != null) {
                transform.position = sprite.position;
                sprite.localPosition = Vector3.zero;
            }
        });
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("Level8_KulakPos")) {
            snapped = collision.transform;
            Level8.instance.SetKulakSnapped(true);
        }
    }
    
    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.CompareTag("Level8_KulakPos")) {
            snapped = null;
            // Leaving a target puts the sprite back on the root.
            sprite.localPosition = Vector3.zero;
            Level8.instance.SetKulakSnapped(false);
        }
    }

    private void LateUpdate() {
        if(snapped != null) {
            sprite.position = snapped.position;
        }
    }
}
