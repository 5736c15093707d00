/*
 * A chase: while the guy is dragged, every zombie closes in on him and this object's sound plays.
 * Touching a Player-tagged collider wins. Touching an Enemy-tagged one shows the wrong effect,
 * ends the drag and puts the guy and all zombies back where they started.
 */
using UnityEngine;

public class Level86 : MonoBehaviour {

    public float zombieSpeed = 200;
    public TriggerEmitter guy;
    public Transform[] zombies;
    public Vector2 guyStartPos = Vector2.zero;
    public Vector2[] zombieStartPoses;

    private bool dragging = false;
    private AudioSource _as;

    private void Start() {
        _as = GetComponent<AudioSource>();
        // Start overwrites any inspector values with the positions read here, so Res always
        // returns to the scene's starting layout.
        zombieStartPoses = new Vector2[zombies.Length];
        for (int i = 0; i < zombieStartPoses.Length; i++) {
            zombieStartPoses[i] = zombies[i].transform.position;
        }
        guyStartPos = guy.transform.position;

        var guyDrag = guy.GetComponent<DraggableItem>();
        guyDrag.DragStartedEvent.AddListener(() => {
            dragging = true;
            _as.Play();
        });
        guyDrag.DragEndedEvent.AddListener(() => {
            dragging = false;
            _as.Stop();
        });
        guy.OnTriggerEnter2d.AddListener(coll => {
            if (coll.CompareTag("Player")) {
                // The pointer-up handler is called with no event data to end the drag before the
                // item is disabled or moved back.
                guyDrag.OnPointerUp(null);
                guyDrag.enabled = false;
                Instantiate(GameManager.instance.correctPrefab, guy.transform.position, Quaternion.identity, transform).WinOnDestroyed();
            } else if (coll.CompareTag("Enemy")) {
                Instantiate(GameManager.instance.wrongPrefab, guy.transform.position, Quaternion.identity, transform);
                guyDrag.OnPointerUp(null);
                Res();
            }
        });
    }

    void Res() {
        for (int i = 0; i < zombies.Length; i++) {
            zombies[i].position = zombieStartPoses[i];
        }
        guy.transform.position = guyStartPos;
    }

    /// <summary>
    /// Zombies move only while a drag is in progress.
    /// </summary>
    private void Update() {
        if (dragging) {
            for (int i = 0; i < zombies.Length; i++) {
                // Each zombie moves toward the guy at zombieSpeed units a second and stops on him.
                zombies[i].transform.position = Vector3.MoveTowards(zombies[i].position, guy.transform.position, Time.deltaTime * zombieSpeed);
            }
        }        
    }
}
