/*
 * Tapping each of three apples drops it onto the lion. Each hit advances the lion's sprite. After
 * the third apple the mother lion walks in and the correct prefab follows.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level220 : MonoBehaviour
{

    public AudioClip appleFallSound, appleCrashSound, motherLionSound;
    public ButtonExtended apple1;
    public ButtonExtended apple2;
    public ButtonExtended apple3;
    public Transform appleTarget;

    public Image lionImage;
    public GameObject lionHit;
    public Sprite[] lionSprites;

    public GameObject motherLion;
    public Transform motherLionTarget;

    int appleCnt;

    void Start()
    {
        apple1.onPress.AddListener(() => AppleTouch(apple1));
        apple2.onPress.AddListener(() => AppleTouch(apple2));
        apple3.onPress.AddListener(() => AppleTouch(apple3));
    }

    void AppleTouch(ButtonExtended apple)
    {
        // Clearing the listeners stops a second tap from starting another fall.
        apple.onPress.RemoveAllListeners();
        // Removed 1.1 s after the tap, just after its 1 s fall ends.
        Destroy(apple.gameObject, 1.1f);

        Sequence seq = DOTween.Sequence().SetId("seq");
        AudioManager.instance.Play(appleFallSound);
        seq.Append(apple.transform.DOMove(appleTarget.position, 1f).SetEase(Ease.InCubic));
        seq.AppendCallback(() =>
        {
            lionHit.SetActive(true);
        });
        seq.AppendInterval(0.3f);
        seq.AppendCallback(() =>
        {
            appleCnt++;
            lionHit.SetActive(false);
            // lionSprites needs at least three entries; the first apple shows index 0 and the
            // third shows index 2.
            lionImage.sprite = lionSprites[appleCnt - 1];

            // The third apple to land, in any order, triggers the win.
            if (appleCnt == 3)
            {
                Success();
            }

            AudioManager.instance.Play(appleCrashSound);
        });
    }

    void Success()
    {
        AudioManager.instance.Play(motherLionSound);
        DOTween.Kill("seq");
        motherLion.transform.DOMove(motherLionTarget.position, 1.5f);
        // The 2.3 s wait outlasts the 1.5 s walk, so the mother lion arrives before the prefab
        // appears.
        this.WaitAndDo(2.3f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
