/*
 * Fish bob up and down until dragged. When released, they fly back to their start positions at a
 * fixed speed and start bobbing again. When the special fish touches a trigger, the level plays a
 * hook sound, swaps the fish's sprite, pulses it and locks it. Then it wins.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level313 : MonoBehaviour
{
    public float speed = 500;

    public AudioClip returnAudio;
    public AudioClip hookAudio;
    
    public RectTransform[] fishes;
    public TriggerEmitter specialFish;
    public Sprite specialSprite;

    /// <summary>
    /// Start positions are recorded before any bobbing moves the fish. A fish listed twice makes
    /// Add throw.
    /// </summary>
    Dictionary<RectTransform, Vector2> poses = new Dictionary<RectTransform, Vector2>();
    
    void Start()
    {
        foreach (var fish in fishes)
        {
            poses.Add(fish, fish.anchoredPosition);
            // Bobs 25 units up from the current position and back, forever. The random start delay
            // of up to 1 s desynchronizes the fish, and the fish id lets a drag kill the bob.
            fish.DOAnchorPosY(25f,1f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetRelative(true).SetDelay(UnityEngine.Random.value).SetId(fish);
            fish.GetComponent<DraggableItemV2>().DragStartedEvent.AddListener(()=>
            {
                DOTween.Kill(fish);
            });
            fish.GetComponent<DraggableItemV2>().DragEndedEvent.AddListener(()=>
            {
                returnAudio.Play();
                // The return uses speed as units per second. Only after arriving does the bob
                // restart, now with no start delay.
                fish.DOAnchorPos(poses[fish], speed).SetSpeedBased().OnComplete(()=>
                {
                    fish.DOAnchorPosY(25f,1f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo).SetRelative(true).SetId(fish);
                }).SetId(fish);
            });
        }
        
        specialFish.OnTriggerEnter2d.AddListener((Collider2D coll)=>
        {
            hookAudio.Play();
            specialFish.enabled = false;
            specialFish.GetComponent<Image>().sprite = specialSprite;
            // Two yoyo loops scale the fish up to 1.2 and back down once.
            specialFish.transform.DOScale(1.2f, .25f).SetLoops(2, LoopType.Yoyo);
            specialFish.GetComponent<DraggableItemV2>().enabled = false;
            GameManager.WinGame(transform);
        });
    }
}
