/*
 * Grows a snowball each time a draggable ball touches a Player-tagged collider and hides that
 * ball. Once the count reaches the number of balls, the level is won after one second. While a
 * ball is being dragged, its first child is hidden.
 */
using DG.Tweening;
using UnityEngine;

public class Level140 : MonoBehaviour
{
    public AudioClip karSes;
    public Transform snowBall;
    public TriggerEmitter[] balls;
    public float snowBallMaxScale = 4;

    float snowBallMinScale;
    int count = 0;

    void Start()
    {
        snowBallMinScale = snowBall.localScale.x;

        foreach(var ball in balls)
        {
            ball.OnTriggerEnter2d.AddListener((coll) =>
            {
                if(coll.CompareTag("Player"))
                {
                    count++;
                    AudioManager.instance.Play(karSes);
                    ball.gameObject.SetActive(false);
                    // Scale grows linearly with the fraction of balls collected. For example, a
                    // minimum of 1, a maximum of 4 and 3 balls give a scale of 2 after one ball
                    // and 3 after two.
                    var scale = Mathf.Lerp(snowBallMinScale, snowBallMaxScale, (float)count / balls.Length);
                    // Stops the previous scale tween, which was tagged with the snowball as its
                    // id, so a quick second hit grows from the current size.
                    DOTween.Kill(snowBall);
                    snowBall.DOScale(scale, 0.5f).SetEase(Ease.OutBack).SetId(snowBall);

                    if (count == balls.Length)
                    {
                        this.WaitAndDo(1, () =>
                        {
                            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                        });
                    }
                }
            });

            ball.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
            {
                ball.transform.GetChild(0).gameObject.SetActive(false);
            });

            ball.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
            {
                ball.transform.GetChild(0).gameObject.SetActive(true);
            });
        }
    }
}
