/*
 * Cloud taps step through the first five cloud sprites, and the fifth tap turns on the rain.
 * Update watches for the rain to pass rainRef and then switches the boy to boySprites[0] with the
 * umbrella sound. A lama tap before that sends the spit to spitTarget1 and back. A tap afterwards
 * sends it to spitTarget2, sets the hit sprites and wins.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level225 : MonoBehaviour
{
    public AudioClip lamaSpitSound, umbrellaUpSound, cloudSound, angryBoySound;
    public ButtonExtended cloud, lama;
    public Image cloudImage, lamaImage, boyImage;
    public Sprite[] cloudSprites;
    public Sprite[] boySprites;
    public GameObject rain, spit;
    public Transform spitTarget1, spitTarget2;
    public Sprite lamaHappySprite;

    /// <summary>
    /// Counts cloud taps. Tap 1 shows cloudSprites[0] and tap 5 shows cloudSprites[4] and starts
    /// the rain; taps past 5 only play the sound.
    /// </summary>
    private int cloudSpriteIndex = 0;
    /// <summary>
    /// Stored so that a spit that misses can be put back for the next tap.
    /// </summary>
    private Vector3 spitStartPos;
    /// <summary>
    /// Latches so the umbrella switch happens only once.
    /// </summary>
    private bool isRainingOnBoy;
    public Transform rainRef;

    void Start()
    {

        spitStartPos = spit.transform.position;

        cloud.onPress.AddListener(()=>
        {
            cloudSpriteIndex++;

            if(cloudSpriteIndex <= 5)
            {
                cloudImage.sprite = cloudSprites[cloudSpriteIndex - 1];
                if(cloudSpriteIndex == 5)
                {
                    rain.SetActive(true);
                }
                
            }
            AudioManager.instance.Play(cloudSound);
        });

        lama.onPress.AddListener(()=>
        {
            // A spit still in flight, or boySprites[1] (the spit already hit), makes further taps do nothing.
            if(boyImage.sprite != boySprites[1] && !spit.activeSelf)
            {
                if(boyImage.sprite == boySprites[0])
                {
                    spit.SetActive(true);
                    var seq = DOTween.Sequence();
                    AudioManager.instance.Play(lamaSpitSound);
                    // This branch never hides or resets the spit, so it stays active after the
                    // hit, and together with boySprites[1] it blocks further taps.
                    seq.Append(spit.transform.DOMove(spitTarget2.position, 0.7f).SetEase(Ease.OutSine));
                    seq.AppendCallback(()=>{       
                            boyImage.sprite = boySprites[1];
                            lamaImage.sprite = lamaHappySprite;
                            Success(); });
                }    
                else
                {
                    spit.SetActive(true);
                    var seq = DOTween.Sequence();
                    AudioManager.instance.Play(lamaSpitSound);
                    seq.Append(spit.transform.DOMove(spitTarget1.position, 0.7f).SetEase(Ease.OutSine));                 
                    // Hiding the spit and moving it home is what re-enables the lama for another
                    // tap.
                    seq.AppendCallback(()=>{spit.SetActive(false); spit.transform.position = spitStartPos;});
                }
            }
        });
    }

    void Update()
    {
        if (!isRainingOnBoy && rain.activeSelf)
        {
         // The umbrella goes up once the rain's world x passes rainRef's x.
         if (rain.transform.position.x > rainRef.position.x)
        {
           AudioManager.instance.Play(umbrellaUpSound);
            boyImage.sprite = boySprites[0];
            isRainingOnBoy = true;
         }
        }
    }

    void Success()
    {
        AudioManager.instance.Play(angryBoySound);

        this.WaitAndDo(1f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
