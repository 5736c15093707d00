/*
 * Lets the player drag kol onto a trigger spot and then press Go to drive the car. With kol
 * snapped, the car drives left and the success effect follows. Otherwise the car drives right, the
 * wrong effect shows, and Res restores the car, kol and the button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level192 : MonoBehaviour {
    public AudioClip carSound;

    public RectTransform car;

    public TriggerEmitter kol;
    public Button btnGo;

    private bool isKolRight;

    private Vector2[] pos = new Vector2[2];

    void Start () {
        pos[0] = car.transform.position;
        pos[1] = kol.transform.position;
        // Both branches lock the button and kol's dragging before the 2.5 second wait, so the
        // outcome cannot change mid-drive.
        btnGo.onClick.AddListener(() => {
            btnGo.interactable = false;
            kol.GetComponent<DraggableItem>().OnPointerUp(null);
            kol.GetComponent<DraggableItem>().enabled = false;
            if (!isKolRight) {
                // At a speed of 600 units per second the 5000-unit move would take over eight
                // seconds, so the car is still moving when the effect appears. Res stops it with
                // car.DOKill().
                car.DOAnchorPosX(5000, 600).SetId(car).SetSpeedBased().SetEase(Ease.Linear);
                this.WaitAndDo(2.5f, () => {
                    Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res);
                });
                AudioManager.instance.Play(carSound);
            } else {
                car.DOAnchorPosX(-5000, 600).SetId(car).SetSpeedBased().SetEase(Ease.Linear);
                this.WaitAndDo(2.5f, () => {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
                AudioManager.instance.Play(carSound);
            }
        });
        kol.OnTriggerEnter2d.AddListener((Collider2D coll) => {
            kol.GetComponent<DraggableItem>().OnPointerUp(null);
            kol.GetComponent<DraggableItem>().enabled = false;
            kol.transform.position = coll.transform.position;
            isKolRight = true;
            AudioManager.PlaySnap();
        });
	}

    private void Res() {
        kol.GetComponent<DraggableItem>().enabled = true;
        car.DOKill();
        car.transform.position = pos[0];
        kol.transform.position = pos[1];
        btnGo.interactable = true;
    }
}
