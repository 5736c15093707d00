/*
 * Runs a pinch-and-place puzzle. The log's BoxCollider2D works only once the log has been pinched
 * wide enough, and its first trigger snaps it onto the other collider and turns off its drag and
 * pinch components. The boy and girl then walk to their end points, after which the heart and
 * happy sprites appear, with the win prefab one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class Level289 : MonoBehaviour
{
    public Transform heart;
    public AudioClip swipeSound;
    public Image boy, girl;
    public Sprite boyHappy, girlHappy;
    public Transform boyEndPos, girlEndPos;
    public TriggerEmitter log;

    Transform logT;
    BoxCollider2D logC;

    void Start()
    {
        logT = log.transform;
        logC = log.GetComponent<BoxCollider2D>();

        log.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            log.enabled = false;
            log.GetComponent<DraggableItem>().enabled = false;
            log.GetComponent<PinchableItem>().enabled = false;

            log.transform.position = coll.transform.position;
            AudioManager.PlaySnap();
            swipeSound.Play();

            boy.transform.DOMove(boyEndPos.position, 1f);

            girl.transform.DOMove(girlEndPos.position, 1f).OnComplete(()=>
            {
                heart.gameObject.SetActive(true);
                heart.DOScale(1.5f, 0.5f);

                boy.sprite = boyHappy;
                girl.sprite = girlHappy;
                
                this.WaitAndDo(1f, ()=>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            });
        });
    }

    void Update()
    {
        // This is checked every frame. At localScale.x 1.2 the collider is off and at 1.4 or more
        // it is on, so the log cannot trigger before it has been enlarged.
        logC.enabled = logT.localScale.x >= 1.4f;
    }
}
