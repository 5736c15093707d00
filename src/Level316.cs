/*
 * When the ampoule's trigger fires, the level disables the emitter and dragging so it cannot fire
 * again. It then plays the snap and shrinks the ampoule while moving it to the target object over
 * 0.15 s. When the move finishes, the target is shown and the level wins.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level316 : MonoBehaviour
{
    public TriggerEmitter ampul;
    public AudioClip snapAudio;

    public GameObject far;
    
    void Start()
    {
        ampul.OnTriggerEnter2d.AddListener((Collider2D coll)=>
        {
            ampul.enabled = false;
            ampul.GetComponent<DraggableItemV2>().Disable();
            snapAudio.Play();
            ampul.transform.DOScale(0, .15f);
            // The target is activated only after the move completes, so it appears where the
            // shrinking ampoule disappears.
            ampul.transform.DOMove(far.transform.position, .15f).OnComplete(()=>
            {
                far.SetActive(true);
                GameManager.WinGame(transform);
            });
        });
    }
}
