/*
 * Sends meteors flying along dir's right vector and counts the ones that strike the mountains;
 * four strikes win. A meteor reaching the village stops every meteor tween, explodes and shows the
 * wrong prefab. Destroying that prefab calls Res, which puts the meteors, the counter and the
 * mountains back as they were at the start.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class Level284 : MonoBehaviour
{
    public AudioClip ses;
    public SwipeableItem mountainsLow;
    public GameObject mountainsHigh;
    public TriggerEmitter[] meteors;
    public ExplosionFX explosionFxPrefab;
    public Transform dir;
    public float meteorSpeed = 150;

    /// <summary>
    /// Starting anchored positions, captured once in Start before any tween moves the meteors, so
    /// that Res can return them there.
    /// </summary>
    private Vector2[] meteorPoses;
    private int count;
    private bool over;

    private void Start() {
        meteorPoses = new Vector2[meteors.Length];

        for (int i = 0; i < meteors.Length; i++) {
            // Held in a loop-local so each listener closes over its own meteor.
            TriggerEmitter meteor = meteors[i];
            meteorPoses[i] = meteor.GetComponent<RectTransform>().anchoredPosition;

            meteor.OnTriggerEnter2d.AddListener(delegate(Collider2D coll) {
                if(coll.name == "mountains") {
                    meteor.gameObject.SetActive(false);
                    Instantiate(explosionFxPrefab, meteor.transform.position,Quaternion.identity,transform);
                    ses.Play();
                    count++;

                    if(count == 4) {
                        this.WaitAndDo(1,delegate {
                            Instantiate(GameManager.instance.correctPrefab,transform).WinOnDestroyed();
                        });
                    }
                }

                else if(coll.name == "village") {
                    meteor.gameObject.SetActive(false);
                    // Kills the shared meteor tween id, which freezes all meteors where they are
                    // until Res restarts them.
                    DOTween.Kill("meteor");
                    ExplosionFX fx = Instantiate(explosionFxPrefab, meteor.transform.position,Quaternion.identity,transform);
                    ses.Play();
                    fx.OnExploded.AddListener(delegate {
                        Instantiate(GameManager.instance.wrongPrefab,transform).OnDestroyed(() => Res());
                    });
                }
            });
        }

        mountainsLow.onSwiped.AddListener(() => {
            mountainsLow.gameObject.ReplaceWith(mountainsHigh);
        });

        Res();
    }

    private void Res() {
        over = false;
        count = 0;

        // Clearing this lets the low mountains send onSwiped again after a reset.
        mountainsLow.isEventSent = false;

        for (int i = 0; i < meteors.Length; i++) {
            meteors[i].GetComponent<RectTransform>().anchoredPosition = meteorPoses[i];
            meteors[i].gameObject.SetActive(true);

            // The tween is relative and speed-based: each meteor heads 5000 units from its start
            // along dir.right at meteorSpeed units per second, which takes about 33 seconds at the
            // default of 150.
            meteors[i].GetComponent<RectTransform>().DOAnchorPos(dir.right*5000,meteorSpeed,false).SetRelative(true).SetSpeedBased(true).SetEase(Ease.Linear).SetId("meteor");
        }

        mountainsHigh.ReplaceWith(mountainsLow.gameObject);
    }
}
