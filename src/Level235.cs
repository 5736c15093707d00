/*
 * Steers the level by device tilt: each physics step sets 2D gravity from the accelerometer,
 * scaled by 14, until a Player collider reaches the candy. That contact sets over, after which
 * gravity is held at 9.81 straight down, and it schedules the candy sound, the candy's removal and
 * the correct prefab.
 */
using UnityEngine;
using DG.Tweening;

public class Level235 : MonoBehaviour
{
    public AudioClip candySound;

    public TriggerEmitter candy;

    public float candySpeedMultiplier = 1;

    private bool over;

    #region Unity Methods
    private void Start()
    {
        candy.OnTriggerEnter2d.AddListener(coll =>
        {
            if (coll.tag == "Player")
            {
                over = true;

                candy.enabled = false;
                this.WaitAndDo(.3f, () => candySound.Play());
                Destroy(candy.gameObject, .3f);
                this.WaitAndDo(.7f, () => Instantiate(
                    GameManager.instance.correctPrefab,transform).WinOnDestroyed());
            }
        });

        if (SystemInfo.supportsGyroscope)
            Input.gyro.enabled = true;
    }

    private void FixedUpdate()
    {
        if (over)
        {
            Physics2D.gravity = Vector2.down * 9.81f;
            return;
        }

        var x = Input.acceleration.x;
        var y = Input.acceleration.y;

        // Acceleration is in units of g, so a phone lying flat gives near-zero x and y gravity,
        // and one held upright in portrait gives about (0, -14).
        Physics2D.gravity = new Vector2(x * 14, y * 14);
    }
    #endregion
}
