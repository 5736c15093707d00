/*
 * Wins when GameManager reports the device face down, checked every frame in Update, with the over
 * flag keeping the win to a single time. The draggable items are only raised to the top when
 * picked up, and any trigger on the angry guy plays his anger sound.
 */
using UnityEngine;
using UnityEngine.Events;

public class Level294 : MonoBehaviour
{
    public AudioClip fallSound, guyAngerSound;
    public TriggerEmitter guyAngry;
    public GameObject guyHappy;
    public DraggableItem[] items;    

    bool over;

    void Start()
    {
        guyAngry.OnTriggerEnter2d.AddListener((Collider2D coll) => 
        {
            guyAngerSound.Play();
        });

        foreach(DraggableItem item in items)
        {
            item.DragStartedEvent.AddListener(() =>
            {
                item.transform.SetAsLastSibling();
            });
        }
    }

    void Update()
    {
        if(over)
        {
            return;
        }

        if(GameManager.orientation == DeviceOrientation.FaceDown)
        {
            over = true;
            fallSound.Play();
            guyAngry.gameObject.ReplaceWith(guyHappy);
            this.WaitAndDo(1f, ()=>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        }
    }
}
