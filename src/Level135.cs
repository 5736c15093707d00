/*
 * Moves a mouse through a chain of waypoints while the player toggles blocks that open or close
 * the route. Pressing go calls Move(1), and each finished tween asks Next for the following
 * waypoint from the current block states. Open blocks have their collider off. When the mouse's
 * trigger touches a Player-tagged collider, the level is won; touching anything else calls Fail,
 * which stops the run and resets the mouse.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level135 : MonoBehaviour
{
    public AudioClip blockSes;
    public float speed = 10;
    Vector2 mouseStartPos = Vector2.zero;
    public RectTransform canvas;
    public Button goBtn;
    public TriggerEmitter mouse;
    public Transform[] points;
    private bool[] blockOpen;
    public ButtonExtended[] blocks;

    void Start()
    {
        // Speed is multiplied by the canvas width times its scale, for example 10 × 1080 × 0.01 =
        // 108, so the speed-based move scales with canvas size.
        speed *= (canvas.sizeDelta.x) * canvas.transform.localScale.x;
        mouseStartPos = mouse.transform.position;
        blockOpen = new bool[points.Length];

        for (int i = 0; i < blocks.Length; i++)
        {
            // The loop index is copied so each handler keeps its own block index instead of
            // sharing i.
            int curInd = i;
            var curBlock = blocks[i];

            curBlock.onPress.AddListener(() =>
            {
                AudioManager.instance.Play(blockSes);
                    DOTween.Kill(curBlock);
                // Blocks whose name contains vert are open at 90 degrees and closed at 0; the
                // others are open at 0 and closed at -90. Closing re-enables the collider, so a
                // passing mouse fails.
                if(blockOpen[curInd])
                {
                    if (curBlock.gameObject.name.Contains("vert"))
                        curBlock.transform.DOLocalRotate(Vector3.forward * 0, 0.5f).SetId(curBlock);
                    else
                        curBlock.transform.DOLocalRotate(Vector3.forward * -90, 0.5f).SetId(curBlock);

                    curBlock.GetComponent<BoxCollider2D>().enabled = true;
                }
                else
                {
                    if (curBlock.gameObject.name.Contains("vert"))
                        curBlock.transform.DOLocalRotate(Vector3.forward * 90, 0.5f).SetId(curBlock);
                    else
                        curBlock.transform.DOLocalRotate(Vector3.forward * 0, 0.5f).SetId(curBlock);

                    curBlock.GetComponent<BoxCollider2D>().enabled = false;
                }

                blockOpen[curInd] = !blockOpen[curInd];
            });
        }

        mouse.OnTriggerEnter2d.AddListener((coll) =>
        {
            if(coll.CompareTag("Player"))
            {
                GetComponent<AudioSource>().Stop();
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            }
            else
            {
                Fail();
            }
        });

        goBtn.onClick.AddListener(() =>
        {
            goBtn.interactable = false;
            GetComponent<AudioSource>().Play();
            Move(1);
        });
    }

    Tween t;

    /// <summary>
    /// Reset waits for the wrong effect to be destroyed, so go cannot start a new run during the
    /// effect.
    /// </summary>
    void Fail()
    {
        t.Kill();
        GetComponent<AudioSource>().Stop();
        Instantiate(GameManager.instance.wrongPrefab, mouse.transform.position, Quaternion.identity, transform).OnDestroyed(() =>
        {
            mouse.transform.position = mouseStartPos;
            goBtn.interactable = true;
        });

    }

    void Move(int point)
    {
        t = mouse.transform.DOMove(points[point].position, speed).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
            {
                Move(Next(point));
            });
    }

    /// <summary>
    /// Maps the waypoint just reached to the next one. With blocks 0 and 1 open the route is 1, 2,
    /// 3, 4, 5; otherwise it is 1, 8, 5. From 5 it goes to 6 if block 3 is open; otherwise it goes
    /// to 9 and 10, then to 14 if block 8 is open, else through 11, 12 and 13. Any other index,
    /// such as 7 or 14, leads to 7.
    /// </summary>
    int Next(int cur)
    {
        if (cur == 1)
        {
            if(blockOpen[0] && blockOpen[1])
                return 2;
            return 8;
        }
        if (cur == 2)
        {
            return 3;
        }
        if (cur == 3)
        {
            return 4;
        }
        if (cur == 4)
        {
            return 5;
        }
        if (cur == 5)
        {
            if (blockOpen[3])
                return 6;
            return 9;
        }
        if (cur == 6)
        {
            return 7;
        }
        if (cur == 8)
        {
            return 5;
        }
        if (cur == 9)
        {
            return 10;
        }
        if (cur == 10)
        {
            if (blockOpen[8])
                return 14;
            return 11;
        }
        if (cur == 11)
        {
            return 12;
        }
        if (cur == 12)
        {
            return 13;
        }
        if (cur == 13)
        {
            return 14;
        }
        return 7;
    }
}
