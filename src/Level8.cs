/*
 * Tracks whether the three parts kulak, burun and goz sit on their targets. Each part's own
 * component sets its flag through the static instance, and the level is won once all three are
 * snapped.
 */
using UnityEngine;
using UnityEngine.Events;

public class Level8 : MonoBehaviour {
    public AudioClip snapSound;
    public AutoDestroySelf correctPrefab;
    
    public static Level8 instance;
    public DraggableItem kulak;
    public DraggableItem burun;
    public DraggableItem goz;

    private bool kulakSnapped, burunSnapped, gozSnapped;

    /// <summary>
    /// Set in Awake so the part components can reach it from their trigger callbacks.
    /// </summary>
    private void Awake() {
        instance = this;
    }

    public void SetKulakSnapped(bool snapped) {
        kulakSnapped = snapped;
        if(snapped) {
            AudioManager.instance.Play(snapSound);
        }
        CheckComplete();
    }

    public void SetBurunSnapped(bool snapped) {
        burunSnapped = snapped;
        if(snapped) {
            AudioManager.instance.Play(snapSound);
        }
        CheckComplete();
    }
    
    public void SetGozSnapped(bool snapped) {
        gozSnapped = snapped;
        if(snapped) {
            AudioManager.instance.Play(snapSound);
        }
        CheckComplete();
    }

    private void CheckComplete() {
        // The flags are read half a second later, so a part that slips off during that time blocks
        // the win. Clearing kulak.enabled makes the success branch run once.
        this.WaitAndDo(0.5f, () => {
            if(kulak.enabled && kulakSnapped && burunSnapped && gozSnapped) {
                kulak.enabled = false;
                burun.enabled = false;
                goz.enabled = false;

                Instantiate(correctPrefab, transform.position, Quaternion.identity, transform).OnDestroyed(() => {
                    GameManager.instance.LevelPassed();
                });
            }
        });
    }
}
