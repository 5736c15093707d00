/*
 * Drops sugar from a container in three rounds driven by device orientation. After the open button
 * is pressed, turning to LandscapeLeft throws sugar and swaps the container sprite, and going back
 * to Portrait readies the next round. The third tilt wins the level one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level81 : MonoBehaviour {

    public Button openBtn;
    public Image kap;
    public Sprite kap3;
    public Sprite kap2;
    public Sprite kap1;
    public Transform throwPoint;
    public Rigidbody2D sugarPrefab;
    public float throwPower = 500;

    /// <summary>
    /// Waiting states wait for a tilt and Dropped states wait for a return to Portrait. Update
    /// moves through them in declared order and never goes back.
    /// </summary>
    public enum State {
        Closed,
        Waiting1,
        Dropped1,
        Waiting2,
        Dropped2,
        Waiting3,
        Dropped3
    }

    private State state = State.Closed;

    private void Start() {
        openBtn.onClick.AddListener(() => {
            openBtn.interactable = false;
            state = State.Waiting1;
            GetComponent<AudioSource>().Play();
            kap.sprite = kap3;
        });
    }

    /// <summary>
    /// At most one transition fires per frame, and each needs its own state. Holding LandscapeLeft
    /// therefore drops only one round until Portrait is seen.
    /// </summary>
    private void Update() {
        DeviceOrientation or = GameManager.orientation;
        if (state == State.Waiting1 && or == DeviceOrientation.LandscapeLeft) {
            state = State.Dropped1;
            kap.sprite = kap2;
            ThrowSugars();
        } else if (state == State.Dropped1 && or == DeviceOrientation.Portrait) {
            state = State.Waiting2;
        } else if (state == State.Waiting2 && or == DeviceOrientation.LandscapeLeft) {
            state = State.Dropped2;
            kap.sprite = kap1;
            ThrowSugars();
        } else if (state == State.Dropped2 && or == DeviceOrientation.Portrait) {
            state = State.Waiting3;
        } else if (state == State.Waiting3 && or == DeviceOrientation.LandscapeLeft) {
            state = State.Dropped3;
            ThrowSugars();
            this.WaitAndDo(1.0f, () => {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        }
    }

    /// <summary>
    /// Throws three sugars 0.2 seconds apart. Each is pushed left, scaled by throwPower and turned
    /// by a random whole angle from -30 to 29, because the int overload of Random.Range excludes
    /// the maximum.
    /// </summary>
    private void ThrowSugars() {
        Instantiate(sugarPrefab, throwPoint.position, Quaternion.identity, transform).AddForce(Vector2.left.Rotate(Random.Range(-30, 30)) * throwPower);
        this.WaitAndDo(0.2f, () => {
            Instantiate(sugarPrefab, throwPoint.position, Quaternion.identity, transform).AddForce(Vector2.left.Rotate(Random.Range(-30, 30)) * throwPower);
        });
        this.WaitAndDo(0.4f, () => {
            Instantiate(sugarPrefab, throwPoint.position, Quaternion.identity, transform).AddForce(Vector2.left.Rotate(Random.Range(-30, 30)) * throwPower);
        });
    }
}
