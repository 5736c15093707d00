/*
 * Completes the level when the dragged item touches the target, whose collider is switched on only
 * while the item's x scale is at least 1.5. When the trigger fires, the item is locked onto what
 * it touched, the kid's sprite changes after one second, and the success marker appears after two.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level203 : MonoBehaviour
{
    public AudioClip smileSound;
    public TriggerEmitter item;
    public BoxCollider2D target;
    public Image kid;
    public Sprite kidHappy;

    // Start is called before the first frame update
    void Start()
    {
        item.OnTriggerEnter2d.AddListener(coll =>
        {
            GetComponent<AudioSource>().Stop();
            kid.GetComponent<AudioSource>().Play();
            // Turning off dragging keeps the player from pulling the item off the target after it
            // snaps into place.
            item.GetComponent<DraggableItem>().enabled = false;
            item.transform.position = coll.transform.position;
            this.WaitAndDo(1, () =>
            {
                kid.sprite = kidHappy;
                AudioManager.instance.Play(smileSound);
            });
            this.WaitAndDo(2f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (item.transform.localScale.x < 1.5f && target.enabled == true)
        {
            target.enabled = false;
        }
        else if (item.transform.localScale.x >= 1.5f && target.enabled == false)
        {
            target.enabled = true;
        }
    }
}
