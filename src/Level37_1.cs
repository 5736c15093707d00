/*
 * Press and hold fades the first child's image to clear white over two seconds while a sound
 * plays. Holding to the end wins and hides this object. Releasing early stops the sound, restores
 * the image and kills the fade.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level37_1 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    AudioSource AS;
    Image t;

    Tween tw;

    void Start()
    {
        AS = GetComponent<AudioSource>();
        t = transform.GetChild(0).GetComponent<Image>();
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        if (!AS.isPlaying)
            AS.Play();

        tw = t.DOColor(new Color(1, 1, 1, 0), 2).OnComplete(() =>
        {
            // Parented to this object's parent, so the mark stays active after this object is
            // hidden below.
            Instantiate(GameManager.instance.correctPrefab, transform.parent.position, Quaternion.identity, transform.parent).OnDestroyed(() =>
            {
                GameManager.instance.LevelPassed();
            });
            gameObject.SetActive(false);
        });
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        if (AS.isPlaying)
            AS.Stop();

        t.color = Color.white;
        // Killing the tween keeps OnComplete from running. tw is null until the first press.
        tw?.Kill();
    }
}
