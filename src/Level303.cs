/*
 * Plays a level where flies wander over a table until a meter is swiped. Each fly tweens in a loop
 * to random points in the table area. Update plays the window's open and close sounds based on its
 * height. The first swipe switches the meter's sprite and plays the fall sound. It then fades the
 * room to the cold color before winning, and drops every fly to the floor after a random delay.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level303 : MonoBehaviour
{
    public float flySpeed = 200f;
    public RectTransform window;
    public AudioClip windowOpenAudio;
    public AudioClip windowCloseAudio;
    public AudioClip flyAudio;
    public AudioClip flyFallAudio;
    /// <summary>
    /// 0 means the open sound played last and 1 means the close sound did. Starting at 1 stops the
    /// close sound from playing when the level opens.
    /// </summary>
    public int lastPlayedAudio = 1;
    public Image room;
    public Color roomColdColor;

    public RectTransform tableRect;
    public RectTransform floorRect;

    public RectTransform[] flies;
    public SwipeableItemV2 meter;
    public Sprite meterLow;

    
    
    
    void Update()
    {
        // Between heights 75 and 135 nothing plays, so each sound fires once per crossing. For
        // example, y at 140 plays the open sound once, and nothing more plays until y drops to 75
        // or below.
        if (window.anchoredPosition.y >= 135 && lastPlayedAudio != 0)
        {
            windowOpenAudio.Play();
            lastPlayedAudio = 0;
        }
        else if (window.anchoredPosition.y <= 75 && lastPlayedAudio != 1)
        {
            windowCloseAudio.Play();
            lastPlayedAudio = 1;
        }
    }

    void Start()
    {
        flyAudio.Play();
        foreach (var fly in flies)
        {
            fly.anchoredPosition = RandomPointOnTable();
            Fly(fly);
        }
        
        meter.onSwiped.AddListenerOnce(() =>
        {
            flyFallAudio.Play(.5f);
            meter.GetComponent<Image>().sprite = meterLow;
            
            room.DOColor(roomColdColor, 1.5f).OnComplete(()=>
            {
                GameManager.WinGame(transform);
            });
            
            DOTween.Kill("fly");
            foreach (var fly in flies)
            {
                // Each fly keeps wandering until its own random delay of up to 1.5 s ends. Only
                // then is its wandering tween killed by its RectTransform id.
                this.WaitAndDo(UnityEngine.Random.Range(0, 1.5f), () =>
                {
                    DOTween.Kill(fly);
                    var time = UnityEngine.Random.Range(.75f, 1.25f);
                    
                    fly.DOLocalRotate(new Vector3(0,0,180), time);
                    // Only y changes, so the fly drops straight down while turning upside down
                    // over the same duration.
                    fly.DOAnchorPosY(RandomPointOnFloor().y, time);    
                });   
            }
        });
    }

    private void Fly(RectTransform fly){
        // SetSpeedBased makes flySpeed a speed in units per second, not a duration. The fly itself
        // is the tween id, so DOTween.Kill(fly) stops it. On completion the method calls itself to
        // pick the next point.
        fly.DOAnchorPos(RandomPointOnTable(), flySpeed).SetSpeedBased().OnComplete(()=>{Fly(fly);}).SetId(fly);
    }
    
    private Vector2 RandomPointOnTable()
    {
        // The point lies between anchoredPosition and anchoredPosition plus sizeDelta. For
        // example, position (100,50) and size (200,80) give x in 100..300 and y in 50..130.
        return tableRect.anchoredPosition + new Vector2(UnityEngine.Random.Range(0, tableRect.sizeDelta.x), UnityEngine.Random.Range(0, tableRect.sizeDelta.y));
    }
    private Vector2 RandomPointOnFloor()
    {
        return floorRect.anchoredPosition + new Vector2(UnityEngine.Random.Range(0, floorRect.sizeDelta.x), UnityEngine.Random.Range(0, floorRect.sizeDelta.y));
    }
}
