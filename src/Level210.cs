/*
 * The kids bob until the dragged yele piece touches its target. Then the piece snaps into place,
 * the bobbing is killed through the shared "jump" id, and a Sequence moves every kid to its target
 * at the same time. When the move ends, the level audio resumes, bobbing starts again, and the
 * success marker appears two seconds later. The faces and the sleep object change at once on the
 * trigger, not after the move.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level210 : MonoBehaviour
{
    public AudioClip slideSoudn;
    public TriggerEmitter yele;
    public Image momface;
    public Sprite momHappy;
    public Image dadFqace;
    public Sprite dadSad;
    public Transform[] kids;
    /// <summary>
    /// Paired with kids by index, so this array needs at least as many entries as kids.
    /// </summary>
    public Transform[] kidsTargetPos;
    public GameObject sleep;

    // Start is called before the first frame update
    void Start()
    {
        foreach (Transform kid in kids)
        {
            // The motion is relative, so each kid bobs 25 units above where it stands. The random
            // 0.4–0.6 s durations keep the kids out of step.
            kid.GetComponent<RectTransform>().DOAnchorPosY(25, Random.Range(0.4f, 0.6f)).SetLoops(-1, LoopType.Yoyo).SetRelative(true).SetEase(Ease.OutSine).SetId("jump");
        }
        yele.OnTriggerEnter2d.AddListener(coll =>
        {
            AudioManager.PlaySnap();
            yele.GetComponent<DraggableItem>().enabled = false;
            yele.transform.position = coll.transform.position;
            GetComponent<AudioSource>().Stop();
            AudioManager.instance.Play(slideSoudn);
            DOTween.Kill("jump");
            Sequence sequence = DOTween.Sequence();
            for (int i = 0; i < kids.Length; i++)
            {
                // Join places each move at time zero, so all kids move together and the whole
                // sequence lasts 1.5 seconds.
                sequence.Join(kids[i].DOMove(kidsTargetPos[i].position, 1.5f));
            }
            sequence.OnComplete(() =>
            {
                GetComponent<AudioSource>().Play();
                
                this.WaitAndDo(2f, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                
                });
                foreach (Transform kid in kids)
                {
                    kid.GetComponent<RectTransform>().DOAnchorPosY(25, Random.Range(0.4f, 0.6f)).SetLoops(-1, LoopType.Yoyo).SetRelative(true).SetEase(Ease.OutSine).SetId("jump");
                }
            });

            momface.sprite = momHappy;
            dadFqace.sprite = dadSad;
            sleep.SetActive(false);
        });
    }
}
