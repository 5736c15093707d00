/*
 * Runs an apple-catching scene driven by phone shakes. Each shake drops the next apple. An apple
 * that hits the basket trigger is hidden and shown in the basket instead. After the third drop the
 * round is judged. The start positions stored in Start let Res put every apple back when the round
 * fails.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class Level189 : MonoBehaviour {
    public AudioClip catchSound;

    public TriggerEmitter[] apples;
    public GameObject[] applesInBasket;

    public float appleFallSpeed = 250;

    private Vector2[] pos;
    private bool canShake = true;

    private int countInBasket;

	private int count;

	void Start () {
        pos = new Vector2[apples.Length];
        for (int i = 0; i < apples.Length; i++) {
            pos[i] = apples[i].transform.position;
        }
        GetComponent<ShakeDetector>().onShake.AddListener(OnShake);
        foreach(TriggerEmitter apple in apples) {
            // Each caught apple fills the next basket slot in order, so countInBasket is also the
            // number of catches.
            apple.OnTriggerEnter2d.AddListener((Collider2D coll) => {
                apple.DOKill();
                apple.gameObject.SetActive(false);
                applesInBasket[countInBasket].SetActive(true);
                countInBasket++;
                apple.GetComponent<AudioSource>().Stop();
                AudioManager.instance.Play(catchSound);
            });
        }
	}

    private void Res() {
        for (int i = 0; i < apples.Length; i++) {
            apples[i].DOKill();
            apples[i].transform.position = pos[i];
            applesInBasket[i].SetActive(false);
            apples[i].gameObject.SetActive(true);
        }
        count = countInBasket = 0;
    }

    private void OnShake() {
        if (!canShake)
            return;
        if (count > 2)
            return;
        // canShake blocks further shakes for 1.5 seconds, so one long shake drops only a single
        // apple.
        canShake = false;
        this.WaitAndDo(1.5f, () => { canShake = true; });
        // The tween's target is the RectTransform, so SetId with the TriggerEmitter is what lets
        // apple.DOKill() in the catch handler stop the fall.
        apples[count].GetComponent<RectTransform>().DOAnchorPosY(-5000, appleFallSpeed).SetSpeedBased().SetId(apples[count]);
        apples[count].GetComponent<AudioSource>().Play();
        count++;
        if (count == 3) {
            // The 2.5 second wait gives the last apple time to fall. Fewer than three catches
            // shows the wrong effect, whose destruction calls Res to zero the counts and start a
            // new round.
            this.WaitAndDo(2.5f, () => {
                if (countInBasket < 3) {
                    Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res);
                } else {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                }
            });
        }
    }
}
