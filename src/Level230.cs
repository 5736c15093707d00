/*
 * Runs a colour-sequence memory puzzle with four buttons. The watch button plays a fixed flash
 * sequence through staggered _Action coroutines, locks the buttons until it ends and turns on
 * counting; after that, each press flashes its button and appends its order digit to code. On the
 * fifth counted press the digits are compared with the expected string, leading to the correct
 * prefab, or to the wrong prefab whose destruction calls Res so the sequence must be watched
 * again.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level230 : MonoBehaviour
{
    /// <summary>
    /// Clips are indexed by button order (0 blue, 1 green, 2 red, 3 yellow), and _Action picks one
    /// by which image it flashes.
    /// </summary>
    public AudioClip[] sesler;

    public ButtonExtended blue, green, red, yellow;

    public Sprite[] blueSprites, greenSprites, redSprites, yellowSprites;

    public ButtonExtended watchBtn;

    private Image blueImage, greenImage, redImage, yellowImage;

    private bool startCounting;
    private int buttonPressCount;
    private string code;
    private bool isWatching;

    #region Unity Methods

    private void Start()
    {
        blueImage = blue.GetComponent<Image>();
        greenImage = green.GetComponent<Image>();
        redImage = red.GetComponent<Image>();
        yellowImage = yellow.GetComponent<Image>();

        // The third argument is the digit this button appends to code, and it matches the sesler
        // index of its sound.
        blue.onPress.AddListener(() => ButtonAction(blueImage, blueSprites, 0));
        green.onPress.AddListener(() => ButtonAction(greenImage, greenSprites, 1));
        red.onPress.AddListener(() => ButtonAction(redImage, redSprites, 2));
        yellow.onPress.AddListener(() => ButtonAction(yellowImage, yellowSprites, 3));

        watchBtn.onPress.AddListener(() =>
        {
            // Flashes start 0.9 s apart in the order yellow, blue, red, red, green, which as order
            // digits is 3, 0, 2, 2, 1, the string ButtonAction expects.
            StartCoroutine(_Action(yellowImage, yellowSprites, 0));
            StartCoroutine(_Action(blueImage, blueSprites, 0.9f));
            StartCoroutine(_Action(redImage, redSprites, 1.8f));
            StartCoroutine(_Action(redImage, redSprites, 2.7f));
            StartCoroutine(_Action(greenImage, greenSprites, 3.6f));

            blue.interactable = green.interactable = red.interactable = yellow.interactable = false;
            // The last flash starts at 3.6 s and lasts 0.6 s, so the buttons unlock at 4.2 s, just
            // as it ends.
            this.WaitAndDo(4.2f, () => blue.interactable = green.interactable = red.interactable = yellow.interactable = true);

            startCounting = true;
        });
    }
    #endregion

    #region Private Methods
    private void ButtonAction(Image im, Sprite[] sprites, int order)
    {
        StartCoroutine(_Action(im, sprites, 0));

        if (startCounting)
        {
            // code starts null, and string concatenation treats null as empty, so the first press
            // gives a one-digit string.
            code += order;
            buttonPressCount++;
            // The check runs once, on the fifth press; Res only runs on a wrong answer, so later
            // presses only add digits that are never checked.
            if (buttonPressCount == 5)
            {
                if (code == "30221")
                {
                    this.WaitAndDo(1f, () => Instantiate(
                        GameManager.instance.correctPrefab, transform).WinOnDestroyed());
                }
                else
                {
                    this.WaitAndDo(.3f, () => Instantiate(
                        GameManager.instance.wrongPrefab, transform).OnDestroyed(Res));
                }
            }
        }
    }
    #endregion
    #region Coroutines
    private System.Collections.IEnumerator _Action(Image im, Sprite[] sprites, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // sprites[1] is the lit frame and sprites[0] the resting one, so each sprite array needs
        // at least two entries.
        im.sprite = sprites[1];
        if (im == blueImage)
        {
            sesler[0].Play();
        }
        if (im == greenImage)
        {
            sesler[1].Play();
        }
        if (im == redImage)
        {
            sesler[2].Play();
        }
        if (im == yellowImage)
        {
            sesler[3].Play();
        }

        yield return new WaitForSeconds(.6f);

        im.sprite = sprites[0];
    }
    #endregion

    private void Res()
    {
        // With startCounting cleared, presses only flash until the watch button is used again.
        buttonPressCount = 0;
        startCounting = false;
        code = "";
    }
}
