/*
 * Lets the girl be tapped to play the arrow animation, and lets the button be pinch-scaled with
 * two fingers while it is held. When the button's TriggerEmitter reports any 2D trigger entry, the
 * level ends. The arrow animator stops, a sound plays, and half a second later the correct effect
 * spawns and passes the level when it is destroyed. The over flag set there also stops scaling and
 * further taps.
 */
using UnityEngine;
using UnityEngine.Events;

public class Level134 : MonoBehaviour
{
    public ButtonExtended girl;
    public ButtonExtended btn;
    public Animator arrow;

    float scaleMin = 1;
    float scaleMax = 2;

    public AudioClip okSal, okVur;

    float initialFingersDistance;
    Vector3 initialScale;

    bool over = false;

    bool isPressing = false;

    void Start()
    {
        btn.onPress.AddListener(() =>
        {
            isPressing = true;
        });

        btn.onRelease.AddListener(() =>
        {
            isPressing = false;
        });

        btn.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) =>
        {
            over = true;
            arrow.enabled = false;

            AudioManager.instance.Play(okVur);
            this.WaitAndDo(0.5f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform.parent).OnDestroyed(() =>
                {
                    GameManager.instance.LevelPassed();
                });
            });
        });

        girl.onPress.AddListener(() =>
        {
            if (over) return;

            if (over)
                return;
            // The animation replays only from the idle clip, so taps during the animation do not
            // restart it.
            if (arrow.GetCurrentAnimatorClipInfo(0)[0].clip.name == "Level134_ArrowIdle")
            {
                AudioManager.instance.Play(okSal);
                arrow.Play("anim");
            }
        });
    }
    void Update()
    {
        if (over) return;

        if (isPressing == true && Input.touches.Length == 2)
        {
            var touch1 = Input.touches[0];
            var touch2 = Input.touches[1];
            // A newly placed finger resets the reference distance and scale, so each pinch scales
            // relative to its own start.
            if (touch1.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began)
            {
                initialFingersDistance = Vector2.Distance(touch1.position, touch2.position);
                initialScale = btn.transform.localScale;
            }
            else if (touch1.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved)
            {
                var currentFingersDistance = Vector2.Distance(touch1.position, touch2.position);
                var scaleFactor = currentFingersDistance / initialFingersDistance;

                // Each axis is clamped to 1..2. For example, a start scale of 1 and fingers moving
                // from 100 to 250 pixels apart give a factor of 2.5, which is clamped to 2.
                btn.transform.localScale = new Vector3(Mathf.Clamp(initialScale.x * scaleFactor, scaleMin, scaleMax),
                    Mathf.Clamp(initialScale.y * scaleFactor, scaleMin, scaleMax));
            }
        }
    }
}
