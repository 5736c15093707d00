/*
 * Moves the rocket back and forth to its target forever, taking 5 eased seconds each way. The
 * first button press plays a click and wins the level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level310 : MonoBehaviour
{
    public ButtonExtended btn;
    public RectTransform rocket;
    public RectTransform rocketTargetPos;
    void Start()
    {
        rocket.DOAnchorPos(rocketTargetPos.anchoredPosition, 5).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
        
        btn.onPress.AddListenerOnce(()=>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            GameManager.WinGame(transform, 0);
        });
    }
}
