/*
 * Lets the player drop a walnut from a height. Releasing it while it overlaps the trigger named
 * heighttrig makes it fall to walnutEndPos and play its animation. Separately, when walnutIn
 * touches the trigger named birdtrig, it is hidden and the level is won.
 */
using UnityEngine;
using DG.Tweening;

public class Level193 : MonoBehaviour {
    public AudioClip fallSound;
    public AudioClip eatSound;

    public TriggerEmitter walnutIn;
    public DraggableItem walnut;
    public Transform walnutEndPos;

    /// <summary>
    /// walnuttouch follows overlap with heighttrig through the enter and exit events, so only the
    /// walnut's position at release matters.
    /// </summary>
    private bool walnuttouch;

	void Start () {
        walnut.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((Collider2D coll) => {
            if (coll.name == "heighttrig") {
                walnuttouch = true;
            }
        });
        walnut.GetComponent<TriggerEmitter>().OnTriggerExit2d.AddListener((Collider2D coll) => {
            if (coll.name == "heighttrig") {
                walnuttouch = false;
            }
        });
        walnut.DragEndedEvent.AddListener(() => {
            if (walnuttouch) {
                walnut.enabled = false;
                AudioManager.instance.Play(fallSound);
                walnut.transform.DOMoveY(walnutEndPos.position.y, 0.7f).SetEase(Ease.InCubic).OnComplete(() => {
                    walnut.GetComponent<Animator>().Play("anim");
                    // Disabling the Animator half a second after the clip starts stops it from
                    // updating the walnut any further.
                    this.WaitAndDo(0.5f, () => { walnut.GetComponent<Animator>().enabled = false; });
                });
            }
        });

        walnutIn.OnTriggerEnter2d.AddListener((Collider2D coll) => {
            if (coll.name == "birdtrig") {
                AudioManager.instance.Play(eatSound);
                walnutIn.gameObject.SetActive(false);
                this.WaitAndDo(0.5f, () => { Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed(); });
            }
        });
	}
}
