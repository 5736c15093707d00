/*
 * Plays a bounce puzzle: the girl tweens up and down on a DOTween sequence with id "seq", and
 * which trigger emitter a Player collider enters decides the outcome. The tramTE emitter restarts
 * the bounce from where she is, floorTE fails the level and resets it through Res, and mattTE wins
 * it. The mattDI draggable is turned off when she lands on either the floor or mattTE and turned
 * back on by Res.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level234 : MonoBehaviour
{
    public AudioClip failSound, ses;

    public Image girl;
    public Sprite[] girlSprites;

    public TriggerEmitter tramTE, mattTE;

    public DraggableItem mattDI;

    public TriggerEmitter floorTE;

    private Vector3 girlStartPos, tramStartPos, mattStartPos;

    #region Unity Methods
    private void Start()
    {
        girlStartPos = girl.transform.position;
        tramStartPos = tramTE.transform.position;
        mattStartPos = mattTE.transform.position;

        StartBounce();

        #region Triggers

        tramTE.OnTriggerEnter2d.AddListener(coll =>
        {
            if (coll.tag == "Player")
            {
                // Killing "seq" before building a new sequence with the same id keeps a single
                // bounce running; all three emitters kill it, so the girl stops where she lands.
                DOTween.Kill("seq");

                var seq = DOTween.Sequence().SetId("seq");
                // Both end values use her y when the sequence is built, e.g. touching at y 100
                // sends her up to 300 and then down to -200.
                seq.Append(girl.transform.DOMoveY(girl.transform.position.y + 200, 1).SetEase(Ease.OutCubic));
                seq.Append(girl.transform.DOMoveY(girl.transform.position.y - 300, 1).SetEase(Ease.InCubic));

                ses.Play();
            }
        });

        floorTE.OnTriggerEnter2d.AddListener(coll =>
        {
            if (coll.tag == "Player")
            {
                DOTween.Kill("seq");

                mattDI.enabled = false;
                // A 90 degree turn lays her flat; girlSprites index 1 is the fall pose, 2 the win
                // pose and 0 the normal pose restored by Res.
                girl.transform.rotation = Quaternion.Euler(0, 0, 90);
                girl.sprite = girlSprites[1];
                failSound.Play();
                this.WaitAndDo(.5f, () => Instantiate(
                    GameManager.instance.wrongPrefab, transform).OnDestroyed(() => Res()));
            }
        });

        mattTE.OnTriggerEnter2d.AddListener(coll =>
        {
            if (coll.tag == "Player")
            {
                DOTween.Kill("seq");

                girl.transform.rotation = Quaternion.Euler(0, 0, 90);
                mattDI.enabled = false;
                girl.sprite = girlSprites[2];
                this.WaitAndDo(.5f, () => Instantiate(
                    GameManager.instance.correctPrefab, transform).WinOnDestroyed());
            }
        });
        #endregion
    }
    #endregion

    /// <summary>
    /// Restores the sprite, pose and positions saved in Start and starts the bounce again.
    /// </summary>
    private void Res()
    {
        girl.sprite = girlSprites[0];
        girl.transform.rotation = Quaternion.identity;
        girl.transform.position = girlStartPos;
        tramTE.transform.position = tramStartPos;
        mattTE.transform.position = mattStartPos;
        mattDI.enabled = true;

        StartBounce();
    }

    private void StartBounce()
    {
        // Built from girlStartPos, so each fresh bounce rises to 200 above and falls to 300 below
        // the start, unless a trigger interrupts it.
        var s = DOTween.Sequence().SetId("seq");
        s.Append(girl.transform.DOMoveY(girlStartPos.y + 200, 1).SetEase(Ease.OutCubic));
        s.Append(girl.transform.DOMoveY(girlStartPos.y - 300, 1).SetEase(Ease.InCubic));
    }
}
