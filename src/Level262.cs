/*
 * Chains two steps: a hammer hit makes the wizard dizzy and reveals the star, and dropping the
 * star at or above startMinPos wins after 1.5 seconds. dal is a loose prop that springs back to
 * where it started whenever it is dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Level262 : MonoBehaviour
{
    
    public AudioClip ses1;
    public AudioClip ses;
    public Image princess;
    public TriggerEmitter hammer;
    public Image wiz;
    public Sprite wizDizzySprite;
    public Image dizzyFx;
    public Sprite dizzyFxEmptySprite;
    public DraggableItem star;
    public Transform startMinPos;
    public GameObject starSwiped;
    public Image horseSadEye;
    public Image horseHappyEye;
    public Image backWing;
    public Image frontWing;
    public DraggableItem dal;


    private Vector2 dalPos = Vector2.zero;


    void Start()
    {
        dalPos = dal.transform.position;

        dal.DragStartedEvent.AddListener(() =>
        {
            // Kills any running return tween so it does not fight the drag.
            dal.DOKill(false);
        });

        dal.DragEndedEvent.AddListener(() =>
        {
            dal.DOKill(false);
            // SetId(dal) tags the tween with dal, so the dal.DOKill calls also find it even though
            // its target is the transform.
            dal.transform.DOMove(dalPos, 1f).SetId(dal);
        });

        star.DragEndedEvent.AddListener(() =>
        {
            // A drop below the threshold does nothing, and the star can be dragged again for
            // another try.
            if (star.transform.position.y < startMinPos.position.y) return;

            star.GetComponent<Image>().enabled = false;
            starSwiped.SetActive(true);
            horseSadEye.DOColor(new Color(1f, 1f, 1f, 0f), 0.5f).SetEase(Ease.Linear);
            horseHappyEye.DOColor(new Color(1f, 1f, 1f, 1f), 0.5f).SetEase(Ease.Linear);
            princess.DOColor(new Color(1f, 1f, 1f, 1f), 0.5f).SetEase(Ease.Linear);

            this.WaitAndDo(1.5f, () => {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });


        hammer.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
        {
            // As the last sibling, the hammer draws above the other UI elements while it is
            // dragged.
            hammer.transform.SetAsLastSibling();
        });

        star.DragStartedEvent.AddListener(() =>
        {
            star.GetComponent<Image>().color = Color.white;
            // Picking up the star clears the dizzy effect, and the star is drawn at full white.
            dizzyFx.sprite = dizzyFxEmptySprite;
        });

        hammer.OnTriggerEnter2d.AddListener((coll) =>
        {
            ses.Play(0.3f);
            ses1.Play();
            hammer.enabled = false;
            wiz.sprite = wizDizzySprite;
            dizzyFx.gameObject.SetActive(true);
            star.gameObject.SetActive(true);
        });
    }
}
