/*
 * Wakes two sleeping cars. A horn sounds every ten seconds until the button is pressed. The press
 * stops the sleep effect, and one second later both cars bounce off screen, with a win two seconds
 * after that.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level297 : MonoBehaviour
{
    public AudioClip hornSound, wakeUpSound;

    public GameObject sleepFX;
    public Image carYellow, carRed;
    public Sprite car2, car3;
    public float speed = 300;
    public ButtonExtended btn;
    public DraggableItem sceneDrag;

    void Start()
    {
        btn.onPress.AddListener(() =>
        {
            btn.interactable = false;

            carYellow.sprite = car2;
            wakeUpSound.Play();
            sleepFX.SetActive(false);
            sceneDrag.enabled = false;

            this.WaitAndDo(1, () =>
            {
                GetComponent<AudioSource>().Play();

                carRed.sprite = car3;
                // SetRelative adds 0.1 to the current Y scale, and the endless yoyo bounces it
                // every 0.25 s.
                carYellow.transform.DOScaleY(0.1f, 0.25f).SetRelative().SetLoops(-1, LoopType.Yoyo);
                // SpeedBased makes speed a rate of 300 units per second rather than a duration.
                carYellow.rectTransform.DOAnchorPosX(5000, speed).SetSpeedBased();
                carRed.transform.DOScaleY(0.1f, 0.25f).SetRelative().SetLoops(-1, LoopType.Yoyo).SetDelay(.15f);
                carRed.rectTransform.DOAnchorPosX(5000, speed).SetSpeedBased().SetDelay(.15f);

                this.WaitAndDo(2, () => 
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            });
        });

        StartCoroutine(PlayHorn());
    }

    IEnumerator PlayHorn()
    {
        // Plays at least once. After the press, the check following the current wait ends the
        // loop.
        do
        {
            hornSound.Play();
            yield return new WaitForSeconds(10);
        }
        while (sleepFX.activeSelf);
    }
}
