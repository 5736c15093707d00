/*
 * Each press of a button that rides on a draggable plate moves the next of three apples into a
 * hand. After the second press the plate becomes draggable, and dragging it into any trigger wins.
 * A third press instead locks the plate and button, moves the last apple, then shows the wrong
 * prefab and resets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class Level113 : MonoBehaviour
{
    public Transform apple1;
    public Transform apple2;
    public Transform apple3;

    public Transform hand1;
    public Transform hand2;
    public Transform hand3;

    public TriggerEmitter plate;
    public Transform plateFront;

    public Button btn;

    public AudioClip ses;

    /// <summary>
    /// These are stored as Vector2, so Res restores the positions with z set to 0.
    /// </summary>
    Vector2 apple1StartPos = Vector2.zero;
    Vector2 apple2StartPos = Vector2.zero;
    Vector2 apple3StartPos = Vector2.zero;

    Vector2 plateStartPos = Vector2.zero;

    int count = 0;
    
    void Start()
    {
        apple1StartPos = apple1.position;
        apple2StartPos = apple2.position;
        apple3StartPos = apple3.position;
        plateStartPos = plate.transform.position;

        btn.onClick.AddListener(() =>
        {
            AudioManager.instance.Play(ses);
            // count is the number of apples already moved: 0 and 1 move the first two, and 2 ends
            // the attempt as a loss.
            if (count == 0)
            {
                apple1.DOMove(hand1.position, 1f);
                count += 1;
            }
            else if (count == 1)
            {
                apple2.DOMove(hand2.position, 1f);
                count += 1;
                plate.GetComponent<DraggableItem>().enabled = true;
            }
            else if (count == 2)
            {
                plate.GetComponent<DraggableItem>().enabled = false;
                btn.enabled = false;
                apple3.DOMove(hand3.position, 1f).OnComplete(() =>
                {
                    // The wrong prefab appears half a second after the last apple lands, and its
                    // destruction calls Res.
                    this.WaitAndDo(0.5f, () =>{
                       Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(()=>{
                    Res();
                }); 
                    });
                });
            }
        });

        // Any collider entering the plate's trigger counts, with no tag check. The button and
        // dragging are turned off so no further press can start the losing path.
        plate.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            btn.enabled = false;
            plate.GetComponent<DraggableItem>().enabled = false;
            this.WaitAndDo(0.5f, () =>{
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });
    }

    /// <summary>
    /// Runs after every Update, so the plate's front and the button follow the plate's position for
    /// this frame.
    /// </summary>
    void LateUpdate()
    {
        plateFront.position = plate.transform.position;
        btn.transform.position = plate.transform.position;
    }

    void Res()
    {
        count = 0;
        btn.enabled = true;
        plate.GetComponent<DraggableItem>().enabled = false;
        plate.transform.position = plateStartPos;
        apple1.position = apple1StartPos;
        apple2.position = apple2StartPos;
        apple3.position = apple3StartPos;
    }
}
