/*
 * Runs a catapult: each button press fires the loaded stone in a straight tween to stoneTargetPos.
 * Start loads the first stone and lets the torch trigger set isFlamed. An unlit shot only leaves
 * smoke and reloads after reloadTime. A lit shot explodes, swaps the castle for its ruined version
 * and wins, with no reload, so canShoot stays false afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level222 : MonoBehaviour
{
    public AudioClip throwSound, hitSound, collapseSound;
    public ButtonExtended btn;
    public float reloadTime = 0.5f;
    public float shootSpeed = 0.75f;
    public Transform stoneStartPos, stoneStartPosLow, stoneTargetPos;
    public Transform stonePrefab, expPrefab, expSmokePrefab;
    public Image catapult;
    public Sprite[] catapultSprites;
    public TriggerEmitter torch;
    public GameObject castle, castleDestroyed, fire;

    private bool isFlamed = false;
    /// <summary>
    /// Set to false when firing, and back to true only by Reload.
    /// </summary>
    private bool canShoot = true;
    private Transform curStone;
    void Start()
    {
        Reload();

        btn.onPress.AddListener(Shoot);

        torch.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            isFlamed = true;
            fire.SetActive(true);
        });
    }

    void Reload()
    {
        catapult.sprite = catapultSprites[0];
        // The new stone spawns at the low position and takes stoneStartPos's sibling index so it
        // draws at the same depth; Shoot lifts it to stoneStartPos.
        curStone = Instantiate(stonePrefab, stoneStartPosLow.position, Quaternion.identity, transform);
        curStone.SetSiblingIndex(stoneStartPos.GetSiblingIndex());
        canShoot = true;
    }

    void Shoot()
    {
        if (!canShoot)
            return;

        // The torch's fire object is hidden on every shot, while the lit state itself is kept in
        // isFlamed.
        fire.SetActive(false);
        canShoot = false;
        throwSound.Play();
        catapult.sprite = catapultSprites[1];
        curStone.position = stoneStartPos.position;
        // The second argument is the tween duration, so shootSpeed is in seconds: 0.75 means the
        // stone lands 0.75 s after the press.
        Tweener shootTween = curStone.DOMove(stoneTargetPos.position, shootSpeed).SetEase(Ease.Linear);

        var stoneToDestroy = curStone.gameObject;        // Без этого Destroy(curStone.gameObject) выполнялось слишком поздно, и когда камень пытались перезагрузить - использовался curStone, которого уже не существовало

        if (isFlamed)
        {
            // On a lit shot, the stone's first child is shown as its flame.
            curStone.GetChild(0).gameObject.SetActive(true);

            shootTween.OnComplete(() =>
            {
                Destroy(stoneToDestroy);
                hitSound.Play();
                Instantiate(expPrefab, stoneTargetPos.position, Quaternion.identity, this.transform);

                this.WaitAndDo(0.5f, () =>
                {
                    collapseSound.Play();
                    castle.ReplaceWith(castleDestroyed);
                });

                // Both delays start from the impact, so the ruin appears 0.5 s after the hit and
                // the correct prefab 1.5 s after it.
                this.WaitAndDo(1.5f, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, this.transform).WinOnDestroyed();
                });
            });
        }
        else
        {
            shootTween.OnComplete(() =>
            {
                Destroy(stoneToDestroy);
                hitSound.Play();
                Instantiate(expSmokePrefab, stoneTargetPos.position, Quaternion.identity, this.transform);
            });

            // The reload is timed from the press, not the hit. With reloadTime 0.5 and shootSpeed
            // 0.75, the next stone appears 0.25 s before the current one lands.
            this.WaitAndDo(reloadTime, Reload);
        }
    }
}
