/*
 * Runs a level where two mouth pieces are flipped by press-and-drag gestures. Pressing a piece's
 * button records the pointer in viewport coordinates. While the button is held, Update measures
 * the drag from that point, and a move longer than 0.05 within 45 degrees of straight up flips
 * that piece and plays mouthSound. Once both pieces are done, simleSound plays and the success
 * prefab appears a second later.
 */
using DG.Tweening;
using UnityEngine;

public class Level169 : MonoBehaviour
{
    public AudioClip mouthSound;
    public AudioClip simleSound;
    public RectTransform mouthLeft;
    public ButtonExtended mouthLeftBtn;
    bool mouthLeftHolding;
    Vector2 mouthLeftStartVec = Vector2.zero;
    bool mouthLeftDone;
    /// <summary>
    /// The pointer's offset from the press point in viewport units, where 1 spans the screen; it is
    /// recomputed on every read.
    /// </summary>
    Vector2 mouthLeftHoldVec => (Vector2)Camera.main.ScreenToViewportPoint(Input.mousePosition) - mouthLeftStartVec;

    public RectTransform mouthRight;
    public ButtonExtended mouthRightBtn;
    bool mouthRightHolding;
    Vector2 mouthRightStartVec = Vector2.zero;
    bool mouthRightDone;
    Vector2 mouthRightHoldVec => (Vector2)Camera.main.ScreenToViewportPoint(Input.mousePosition) - mouthRightStartVec;

    bool over;

    void Start()
    {
        mouthLeftBtn.onPress.AddListener(() =>
        {
            mouthLeftHolding = true;
            mouthLeftStartVec = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        });

        mouthLeftBtn.onRelease.AddListener(() =>
        {
            mouthLeftHolding = false;
        });


        mouthRightBtn.onPress.AddListener(() =>
        {
            mouthRightHolding = true;
            mouthRightStartVec = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        });

        mouthRightBtn.onRelease.AddListener(() =>
        {
            mouthRightHolding = false;
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (over)
        {
            return;
        }

        if (!mouthLeftDone && mouthLeftHolding)
        {
            // Atan2(x, y) measures from +y, so 0 degrees is straight up. For example, an offset of
            // (0.03, 0.06) gives about 27 degrees and a length of about 0.067, which passes both
            // tests.
            var angle = Mathf.Atan2(mouthLeftHoldVec.x, mouthLeftHoldVec.y) * Mathf.Rad2Deg;
            var dist = mouthLeftHoldVec.magnitude;

            if(angle < 45 && angle > -45 && dist > 0.05f)
            {
                mouthLeftDone = true;
                // The negative y scale mirrors the piece vertically at 1.5 times its size.
                mouthLeft.localScale = new Vector3(1.5f, -1.5f, 1);
                mouthSound.Play();
            }
        }

        if (!mouthRightDone && mouthRightHolding)
        {
            var angle = Mathf.Atan2(mouthRightHoldVec.x, mouthRightHoldVec.y) * Mathf.Rad2Deg;
            var dist = mouthRightHoldVec.magnitude;

            if(angle < 45 && angle > -45 && dist > 0.05f)
            {
                mouthRightDone = true;
                mouthRight.localScale = new Vector3(1.5f, -1.5f, 1);
                mouthSound.Play();
            }
        }

        // over is set at once, so this branch and its delayed win run a single time.
        if (mouthLeftDone && mouthRightDone)
        {
            over = true;
            AudioManager.instance.Play(simleSound);
            this.WaitAndDo(1f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        }
    }
}
