/*
 * Builds a snowman from seven draggable parts. Each part snaps onto the trigger with its matching
 * name, stops being draggable and increments count. CheckWin plays the snap sound and schedules
 * the success effect when count reaches 7. Targets appear in stages: placing the body shows the
 * head and arm targets, and placing the head shows the eye and nose targets.
 */
using UnityEngine;

public class Level194 : MonoBehaviour {
    public AudioClip snapSound;

    public TriggerEmitter body;
    public TriggerEmitter head;
    public TriggerEmitter eye1;
    public TriggerEmitter eye2;
    public TriggerEmitter arm1;
    public TriggerEmitter arm2;
    public TriggerEmitter nose;

    public GameObject headpos;
    public GameObject eyepos1;
    public GameObject eyepos2;
    public GameObject nosepos;
    public GameObject arm1pos;
    public GameObject arm2pos;

    private bool eye1Snapped;
    private bool eye2Snapped;
    /// <summary>
    /// count needs exactly seven snaps, one per part, and the success effect is scheduled on the
    /// snap that brings it to 7.
    /// </summary>
    public int count;

	void Start () {
        // Moving the dragged item to the last sibling draws it above the other UI parts under the
        // same parent.
        nose.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() => { nose.transform.SetAsLastSibling(); });
        eye1.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() => { eye1.transform.SetAsLastSibling(); });

        body.OnTriggerEnter2d.AddListener((Collider2D coll) => {
            if (coll.name == "ballmedpos") {
                count++;
                body.GetComponent<DraggableItem>().OnPointerUp(null);
                body.GetComponent<DraggableItem>().enabled = false;
                // The part is snapped to the target's world position after dragging is disabled,
                // so it stays exactly on the target.
                body.transform.position = coll.transform.position;
                // headpos, arm1pos and arm2pos become active only here, so their parts cannot
                // trigger a snap before the body is placed.
                headpos.SetActive(true);
                arm1pos.SetActive(true);
                arm2pos.SetActive(true);
                CheckWin();
            }
        });

        head.OnTriggerEnter2d.AddListener((Collider2D coll) => {
            if (coll.name == "headpos") {
                count++;
                head.GetComponent<DraggableItem>().OnPointerUp(null);
                head.GetComponent<DraggableItem>().enabled = false;
                head.transform.position = coll.transform.position;
                // The eye and nose targets likewise stay inactive until the head is placed.
                eyepos1.SetActive(true);
                eyepos2.SetActive(true);
                nosepos.SetActive(true);
                CheckWin();
            }
        });

        arm1.OnTriggerEnter2d.AddListener((Collider2D coll) => {
            if (coll.name == "arm1pos") {
                count++;
                arm1.GetComponent<DraggableItem>().OnPointerUp(null);
                arm1.GetComponent<DraggableItem>().enabled = false;
                arm1.transform.position = coll.transform.position;
                CheckWin();
            }
        });
        arm2.OnTriggerEnter2d.AddListener((Collider2D coll) => {
            if (coll.name == "arm2pos") {
                count++;
                arm2.GetComponent<DraggableItem>().OnPointerUp(null);
                arm2.GetComponent<DraggableItem>().enabled = false;
                arm2.transform.position = coll.transform.position;
                CheckWin();
            }
        });

        eye1.OnTriggerEnter2d.AddListener((Collider2D coll) => {
            // Both eyes accept any target named eyepos, and this flag stops a placed eye from
            // being counted again.
            if (eye1Snapped)
                return;
            if (coll.name == "eyepos") {
                eye1Snapped = true;
                count++;
                eye1.GetComponent<DraggableItem>().OnPointerUp(null);
                eye1.GetComponent<DraggableItem>().enabled = false;
                eye1.transform.position = coll.transform.position;
                // Hiding the used eye target leaves only the other one, so the second eye cannot
                // stack on the first.
                coll.gameObject.SetActive(false);
                CheckWin();
            }
        });
        eye2.OnTriggerEnter2d.AddListener((Collider2D coll) => {
            if (eye2Snapped)
                return;
            if (coll.name == "eyepos") {
                eye2Snapped = true;
                count++;
                eye2.GetComponent<DraggableItem>().OnPointerUp(null);
                eye2.GetComponent<DraggableItem>().enabled = false;
                eye2.transform.position = coll.transform.position;
                coll.gameObject.SetActive(false);
                CheckWin();
            }
        });

        nose.OnTriggerEnter2d.AddListener((Collider2D coll) => {
            if (coll.name == "nosepos") {
                count++;
                nose.GetComponent<DraggableItem>().OnPointerUp(null);
                nose.GetComponent<DraggableItem>().enabled = false;
                nose.transform.position = coll.transform.position;
                CheckWin();
            }
        });
    }

    private void CheckWin() {
        AudioManager.instance.Play(snapSound);
        // The seven snaps are the body, head, two arms, two eyes and nose.
        if (count == 7) {
            this.WaitAndDo(1, () => { Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed(); });
        }
    }
}
