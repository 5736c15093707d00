/*
 * Keeps a dragged object from going below the height it started at by clamping y each LateUpdate
 * and forcing z to 0. It also plays a clip when dragging starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class Level115BaldMan : MonoBehaviour
{
    public AudioClip ses;

    float min = 0f;

    void Start()
    {
        min = transform.position.y;
        GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
        {
            ses.Play();
        });
    }

    void LateUpdate()
    {
        transform.position = new Vector3(transform.position.x, Mathf.Max(transform.position.y, min), 0f);
    }
}
