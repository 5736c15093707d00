/*
 * Completes a division when two triggers have been touched, in either order. _8 reacts to
 * Player-tagged colliders and _2 to Enemy-tagged ones. Each hides itself and plays a sound, and
 * the question shows which half is filled in. Whichever comes second writes the full equation and
 * wins after 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level81_other2 : MonoBehaviour {
    public AudioClip snapSound;
    public TextMeshProUGUI q;
    public TriggerEmitter _8, _2;

    private bool _8touched = false, _2touched = false;

    // Start is called before the first frame update
    void Start()
    {
        _8.OnTriggerEnter2d.AddListener(coll => {
            if (coll.CompareTag("Player")) {
                _8.gameObject.SetActive(false);
                snapSound.Play();
                _8touched = true;

                // Each handler checks the other's flag, so only the second trigger to be touched
                // starts the win.
                if (_2touched) {
                    q.text = "8 / 2 = 4";
                    this.WaitAndDo(1.5f, () => {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                } else {
                    q.text = "8 / Y = 4";
                }
            }
        });
        _2.OnTriggerEnter2d.AddListener(coll => {
            if (coll.CompareTag("Enemy")) {
                _2.gameObject.SetActive(false);
                snapSound.Play();
                _2touched = true;

                if (_8touched) {
                    q.text = "8 / 2 = 4";
                    this.WaitAndDo(1.5f, () => {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                } else {
                    q.text = "X / 2 = 4";
                }
            }
        });
    }
}
