/*
 * Detects a press-and-drag that starts on mouthLeftBtn and measures it in viewport coordinates
 * every frame. A drag that runs mostly left or mostly right, and is long enough, opens the curtain
 * on that side. It also swaps the black front, vampire and kid objects to their win versions and
 * spawns the correct prefab after 1.5 seconds. The over flag stops all later input from being
 * handled.
 */
using UnityEngine;

public class Level170 : MonoBehaviour
{
    public AudioClip curtainSound;

    public GameObject fronBlack;

    public GameObject curtainLose;
    public GameObject curtainWinLeft;
    public GameObject curtainWinRight;

    public GameObject wamipreLose;
    public GameObject wampireWin;

    public GameObject kidLose;
    public GameObject kidWin;

    private bool over;

    public ButtonExtended mouthLeftBtn;
    private bool mouthLeftHolding;
    /// <summary>
    /// Recomputed on every read from the current mouse position, so it always gives the offset from
    /// where the press began.
    /// </summary>
    private Vector2 mouthLeftHoldVec { get { return (Vector2)Camera.main.ScreenToViewportPoint(Input.mousePosition) - mouthLeftStartVec; } }
    private Vector2 mouthLeftStartVec = Vector2.zero;

    // Start is called before the first frame update
    void Start()
    {
        // Stores the press point in viewport space (0 to 1 on each axis), so the drag length in
        // Update does not depend on screen resolution.
        mouthLeftBtn.onPress.AddListener(() => { mouthLeftHolding = true; mouthLeftStartVec = (Vector2)Camera.main.ScreenToViewportPoint(Input.mousePosition); });
        mouthLeftBtn.onRelease.AddListener(() => { mouthLeftHolding = false; });
    }

    // Update is called once per frame
    void Update()
    {
        // Once a curtain has opened, further drags are ignored, so the win sequence and its sound
        // run only once.
        if (over) { return; }

        if (mouthLeftHolding)
        {
            // Atan2 takes x first, so the angle is measured from straight up and is positive
            // toward +x: a drag of (-0.1, 0) gives -90 degrees and (0.1, 0) gives 90.
            float angle = Mathf.Atan2(mouthLeftHoldVec.x, mouthLeftHoldVec.y) * Mathf.Rad2Deg;
            float power = mouthLeftHoldVec.magnitude;
            // Leftward drags fall within 45 degrees of -90, and need a length over 0.05 of the
            // viewport so a small wobble does not count.
            if (angle < -45 && angle > -135 && power > 0.05f)
            {
                over = true;
                AudioManager.instance.Play(curtainSound);
                fronBlack.SetActive(false);
                curtainLose.SetActive(false);
                curtainWinLeft.SetActive(true);
                wamipreLose.SetActive(false);
                wampireWin.SetActive(true);
                kidLose.SetActive(false);
                kidWin.SetActive(true);
                this.WaitAndDo(1.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
            }
            else if (angle < 135 && angle > 45 && power > 0.05f)
            {
                over = true;
                AudioManager.instance.Play(curtainSound);
                fronBlack.SetActive(false);
                curtainLose.SetActive(false);
                curtainWinRight.SetActive(true);
                wamipreLose.SetActive(false);
                wampireWin.SetActive(true);
                kidLose.SetActive(false);
                kidWin.SetActive(true);
                this.WaitAndDo(1.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
            }
        }
    }
}
