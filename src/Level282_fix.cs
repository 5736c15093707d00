/*
 * Ends the level as soon as any collider enters the car's trigger, whatever its name: the smoke
 * goes off, the sad car is swapped for the happy one, the sound and text stop, and then the win
 * prefab appears.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class Level282_fix : MonoBehaviour
{
    public TriggerEmitter car;
    public GameObject smoke;
    public GameObject carSad;
    public GameObject carHappy;

    private void Start() {
        car.OnTriggerEnter2d.AddListener(delegate(Collider2D coll) {
            car.enabled = false;
            smoke.SetActive(false);
            carSad.ReplaceWith(carHappy);
            GetComponent<AudioSource>().Stop();
            this.WaitAndDo(1,delegate {
                Instantiate(GameManager.instance.correctPrefab,transform).WinOnDestroyed();
            });
            GetComponent<TextMeshProUGUI>().enabled = false;
        });
    }
}
