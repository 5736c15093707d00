/*
 * Reacts to anything entering the question mark's trigger by hiding the mark, showing the result
 * and spawning the win prefab a second later. Meanwhile the rocket moves back and forth forever,
 * taking five seconds per leg.
 */
using UnityEngine;
using DG.Tweening;

public class Level292 : MonoBehaviour
{
    public TriggerEmitter questionMark;
    public GameObject result;
    public Transform rocket, rocketTargetPos;

    void Start()
    {
        rocket.DOMove(rocketTargetPos.position, 5f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);

        questionMark.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            AudioManager.PlaySnap();
            questionMark.gameObject.SetActive(false);
            result.SetActive(true);

            this.WaitAndDo(1f, ()=>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });
    }
}
