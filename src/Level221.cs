/*
 * Runs a timed race in which the rabbit and kap slide linearly toward their targets, and the shell
 * rides along with kap until it is swiped off. Start records the start positions, wires up the
 * swipe and the rabbit trigger, then calls Go, which resets through Res and launches both tweens.
 * If the rabbit tween finishes, the wrong prefab appears, and its destruction calls Go again. If
 * kap arrives after the rabbit has been knocked off its path, the level is won.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

public class Level221 : MonoBehaviour
{
    public AudioClip slideSound, rabbitFallSound, victorySound;
    public SwipeableItem shell;
    public Transform rabbit;
    public Image rabbitImage;
    public Sprite rabbitSuprised;
    public Transform rabbitTarget;
    public float rabbitDur = 2f;
    public Transform kap;
    public Transform kapTarget;
    public float kapDur = 4f;
    public TriggerEmitter rabbitTE;

    /// <summary>
    /// isShellOut stops LateUpdate from pinning the shell to kap. isRabbitFall is set only by the
    /// rabbit trigger and is read when kap arrives.
    /// </summary>
    private bool isShellOut, isRabbitFall;


    /// <summary>
    /// Index 0 is the rabbit, 1 is kap and 2 is the shell; Res writes these back on every restart.
    /// </summary>
    Vector2[] startPositions = new Vector2[3];
    void Start()
    {
        startPositions[0] = rabbit.transform.position;
        startPositions[1] = kap.transform.position;
        startPositions[2] = shell.transform.position;

        shell.onSwiped.AddListener(() =>
        {
            slideSound.Play();
            shell.GetComponent<Image>().raycastTarget = false;
            shell.GetComponent<RectTransform>().DOAnchorPosY(150f, 0.5f).SetRelative();
            isShellOut = true;
        });

        rabbitTE.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            if(coll.CompareTag("Player"))
            {
                // Kills the tween tagged with the rabbit id in Go, so its OnComplete never fires
                // and this round cannot be lost by the rabbit arriving.
                DOTween.Kill(rabbit);            
                rabbitImage.sprite = rabbitSuprised;
                rabbit.DORotate(new Vector3(0, 0, -70), 0.3f);
                rabbit.DOMoveX(rabbit.position.x + 200f, 0.3f);
                isRabbitFall = true;
                AudioManager.instance.Play(rabbitFallSound);
            }
        });

        Go();
    }

    void Go()
    {
        Res();

        // SetId(rabbit) is what lets Res and the trigger stop this tween by object.
        rabbit.DOMoveX(rabbitTarget.position.x, rabbitDur)
            .SetId(rabbit)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
        {
            // Blocks swiping while the wrong prefab is shown; Res turns raycasts back on when Go
            // restarts.
            shell.GetComponent<Image>().raycastTarget = false;
            Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() =>
            {
                Go();
            });
        });

        kap.DOMoveX(kapTarget.position.x, kapDur)
            .SetId(kap)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
        {
            // A win needs both the fall and the rabbit being off its target. With the defaults
            // (rabbitDur 2, kapDur 4), an untouched rabbit arrives after 2 s and ends the round
            // long before kap does.
            if(isRabbitFall && rabbit.transform.position != rabbitTarget.position)
            {
                AudioManager.instance.Play(victorySound);
                this.WaitAndDo(0.5f, () =>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            }
        });
    }

    void Res()
    {
        DOTween.Kill(rabbit);
        DOTween.Kill(kap);

        rabbit.transform.position = startPositions[0];
        kap.transform.position = startPositions[1];
        shell.transform.position = startPositions[2];

        isShellOut = false;
        shell.isEventSent = false;
        shell.GetComponent<Image>().raycastTarget = true;
        
    }

    /// <summary>
    /// Copies kap's x after this frame's tween update, so the shell moves with kap while keeping
    /// its own y and z.
    /// </summary>
    private void LateUpdate()
    {
        if(!isShellOut)
            shell.transform.position = new Vector3(kap.transform.position.x, shell.transform.position.y, shell.transform.position.z);        
    }

}
