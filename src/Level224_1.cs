/*
 * Fades this text to transparent black while the pointer drags across it, playing the attached
 * AudioSource. When the 3 s fade completes, this object is hidden and richText is shown. Releasing
 * the pointer stops the sound, kills the fade and restores black unless the text is already fully
 * transparent.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using TMPro;

public class Level224_1 : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    public GameObject richText;
    private AudioSource AS;
    private TextMeshProUGUI t;
    private Tween tw;
    // Start is called before the first frame update
    void Start()
    {
        AS = GetComponent<AudioSource>();
        t = transform.GetComponent<TextMeshProUGUI>();
    }
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        // Drag events with no movement neither start the sound nor restart the fade.
        if (!eventData.IsPointerMoving())
            return;

        if (!AS.isPlaying)
            AS.Play();

        // Every fade gets the shared id "seq", so OnPointerUp can kill all of them with a single
        // call.
        tw = t.DOColor(new Color(0,0,0,0), 3).OnComplete(()=>{gameObject.SetActive(false); richText.SetActive(true);}).SetId("seq");
    }
    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        if(AS.isPlaying)
            AS.Stop();
        DOTween.Kill("seq");
        // A fully transparent colour means the fade already finished, so the text is left as it
        // is.
        if(t.color != new Color(0,0,0,0))
            t.color = Color.black;
    }
}
