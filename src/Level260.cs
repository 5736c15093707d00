/*
 * Runs a two-character scene: pressing guyRight turns him to look right for two seconds, and
 * pressing btnGo locks both buttons and plays "anim1" or "anim2" on this object's Animator,
 * depending on where he is looking at that moment. Res, PlayHit1, PlayHit2, Guy1Front and
 * Guy2Front are public and, like Win and Lose, are not called from this class; Res makes both
 * buttons pressable again for another round.
 */
using UnityEngine;
using UnityEngine.UI;


public class Level260 : MonoBehaviour
{
    
    public AudioClip blinkSound;
    public AudioClip hitSound1;
    public AudioClip hitSound2;
    public Button btnGo;
    public Transform guyLeft;
    public ButtonExtended guyRight;
    public Sprite guyRightLookingLeftSprite;
    public Sprite guyRightLookingRightSprite;
    
    private Image guyRightImage;
    private bool isLookingRight;

    void Start()
    {
        guyRightImage = guyRight.GetComponent<Image>();
        guyRight.onPress.AddListener(() =>
        {
            // A press while he is already looking right is ignored, so the two-second timer is
            // never restarted or stacked.
            if (isLookingRight) return;
            blinkSound.Play();
            isLookingRight = true;
            guyRightImage.sprite = guyRightLookingRightSprite;

            this.WaitAndDo(2f, () =>
            {
                isLookingRight = false;
                guyRightImage.sprite = guyRightLookingLeftSprite;
            });
        });

        btnGo.onClick.AddListener(() =>
        {
            btnGo.interactable = false;
            guyRight.interactable = false;
            // The choice reads isLookingRight at click time; after this, only the pending
            // WaitAndDo callback can change it.
            if (isLookingRight)
            {
                GetComponent<Animator>().Play("anim2");
            }
            else
            {
                GetComponent<Animator>().Play("anim1");
            }
        });
    }
    
    public void Res()
    {
        btnGo.interactable = true;
        guyRight.interactable = true;
    }


    /// <summary>
    /// LateUpdate runs after the frame's animation step, so while isLookingRight is set, any sprite
    /// written elsewhere is put back to the right-looking one.
    /// </summary>
    private void LateUpdate()
    {
        if (isLookingRight && guyRightImage.sprite != guyRightLookingRightSprite)
        {
            guyRightImage.sprite = guyRightLookingRightSprite;
        }
    }

    public void PlayHit1()
    {
        AudioManager.instance.Play(hitSound1);
    }

    public void PlayHit2()
    {
        AudioManager.instance.Play(hitSound2);
    }

    public void Guy1Front()
    {
        // Moving one place later among the siblings makes guyLeft draw over the sibling that
        // followed it in the UI.
        guyLeft.SetSiblingIndex(guyLeft.GetSiblingIndex() + 1);
    }

    public void Guy2Front()
    {
        guyRight.transform.SetSiblingIndex(guyRight.transform.GetSiblingIndex() + 1);
    }

    private void Lose()
    {
        Instantiate(GameManager.instance.wrongPrefab, transform);
    }

    private void Win()
    {
        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
    }
    
}
