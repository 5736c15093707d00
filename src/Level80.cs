/*
 * Wins the level once the can stays in a trigger for two seconds in a row. The stove button lights
 * the stove and enables its trigger, and the can's trigger events drive a burn timer in Update.
 * The can changes sprite at the halfway mark. On success both draggables are disabled, the mouse
 * moves to the cat's mouth and the cat smiles before the correct effect spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class Level80 : MonoBehaviour {

    public Image ocak;
    public BoxCollider2D ocakTrigger;
    public Sprite ocakBurn;
    public Button ocakBtn;
    public Image cat;
    public Transform catMouth;
    public Sprite catSmile;
    public Transform mouse;
    public Image can;
    public Sprite can1, can2;
    public TriggerEmitter canTrigger;
    public AudioSource kediAudioSource;

    private bool over = false;
    private float maxBurnDur = 2.0f;
    /// <summary>
    /// Seconds the can has spent in the trigger. Leaving resets it to zero, so the two seconds must
    /// pass within one stay.
    /// </summary>
    private float curBurnDur = 0;
    private bool triggerStaying = false;

    private void Start() {
        ocakBtn.onClick.AddListener(() => {
            ocakBtn.interactable = false;
            ocakTrigger.enabled = true;
            ocak.sprite = ocakBurn;
            ocakBtn.GetComponent<AudioSource>().Play();
        });
        canTrigger.OnTriggerStay2d.AddListener(coll => {
            triggerStaying = true;
        });
        canTrigger.OnTriggerExit2d.AddListener(coll => {
            triggerStaying = false;
            curBurnDur = 0;
            can.sprite = can1;
        });
        StartCoroutine(miyavla());
    }

    /// <summary>
    /// Plays the cat's sound every three seconds until over is set.
    /// </summary>
    private IEnumerator miyavla() {
        while(!over) {
            cat.GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(3.0f);
        }
    }

    private void Update() {
        if (over) return;

        if (!triggerStaying) return;

        curBurnDur += Time.deltaTime;
        // With maxBurnDur at 2, a stay shows can2 at 1 second and wins at 2. Setting over stops
        // both the timer and the cat loop.
        if(curBurnDur >= maxBurnDur) {
            over = true;
            can.sprite = can1;
            can.GetComponent<DraggableItem>().enabled = false;
            cat.GetComponent<DraggableItem>().enabled = false;
            mouse.gameObject.SetActive(true);
            kediAudioSource.Stop();
            mouse.DOMove(catMouth.position, 1).OnComplete(() => {
                cat.sprite = catSmile;
                this.WaitAndDo(0.5f, () => {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            });
            
            

        } else if(curBurnDur >= maxBurnDur / 2.0f) {
            if(can.sprite != can2) {
                can.sprite = can2;
            }
        }
    }
}
