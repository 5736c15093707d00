/*
 * Any collider entering the gift's trigger hides the gift, makes the kid happy, plays this
 * object's sound and wins half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level84 : MonoBehaviour {

    public Image kid;
    public Sprite kidHappy;
    public TriggerEmitter gift;

    private void Start() {
        gift.OnTriggerEnter2d.AddListener(coll => {
            gift.gameObject.SetActive(false);
            kid.sprite = kidHappy;
            GetComponent<AudioSource>().Play();
            this.WaitAndDo(0.5f, () => {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });
    }
}
