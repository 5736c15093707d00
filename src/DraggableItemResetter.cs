/*
 * Sends DraggableItems back to where they stood at Start: each release plays resetSound if set and
 * tweens the item home over dur seconds, and a new press kills that tween first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class DraggableItemResetter : MonoBehaviour
{
    //Sound assigned to the resetting animation
    public AudioClip resetSound;
    public float dur = 1; // duration
    public DraggableItem[] items;
    Vector2[] pos;

    void Start()
    {
        //Save original positions
        pos = new Vector2[items.Length];

        for(int i = 0; i< pos.Length; i++)
        {
            pos[i] = items[i].transform.position;
        }

        for (int i = 0; i < items.Length; i++)
        {
            // Per-iteration copy, so each listener indexes its own saved position.
            int curInd = i;
            var item = items[curInd];

            item.DragStartedEvent.AddListener(() =>
            {
                //Stop the running reset animation
                DOTween.Kill(item);
            });

            //Back to original position
            item.DragEndedEvent.AddListener(() =>
            {

                if (resetSound != null)
                    resetSound.Play();

                // The item itself is the tween id that the start listener's DOTween.Kill matches.
                item.transform.DOMove(pos[curInd], dur).SetId(item);
            });
        }
    }
}
