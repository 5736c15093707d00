/*
 * Runs a two-lap race. The start button plays the Animator's "anim" state and the AudioSource.
 * Dropping "two" into its trigger marks a cheat and jumps the label to 2/2. If the cheat is set
 * when Lap1Completed runs, the race stops and the level is won. Otherwise Lap2Completed shows the
 * wrong prefab, and its destruction resets two, the label, the button and the Animator.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class Level228 : MonoBehaviour
{
    public Button startButton;
    private AudioSource AS;
    public TriggerEmitter two;
    /// <summary>
    /// The starting anchored position, restored when the level resets.
    /// </summary>
    private Vector2 twoPos;
    public TextMeshProUGUI lapText;
    private bool isCheated;

    void Start()
    {
        AS = GetComponent<AudioSource>();
        twoPos = two.GetComponent<RectTransform>().anchoredPosition;
        startButton.onClick.AddListener(
            () =>
        {
            startButton.interactable = false;
            GetComponent<Animator>().Play("anim");
            AS.Play();
        });

        two.OnTriggerEnter2d.AddListener((Collider2D coll) =>
        {
            isCheated = true;
            two.GetComponent<DraggableItem>().dragging = false;
            AudioManager.PlaySnap();
            two.gameObject.SetActive(false);
            // Cheating shows "2/2" right away, before the first lap ends.
            Strings.SetText(lapText, "2/2 " + Strings.cur["custom1_228"]);

        });

        Strings.SetText(lapText, "1/2 " + Strings.cur["custom1_228"]);
    }

    public void Lap1Completed()
    {
        if(isCheated)
        {
            AS.Stop();
            // Stopping the sound and disabling the Animator freezes the race before the win prefab
            // appears.
            GetComponent<Animator>().enabled = false;

            this.WaitAndDo(1f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        }
        else
            Strings.SetText(lapText, "2/2 " + Strings.cur["custom1_228"]);
    }

    public void Lap2Completed()
    {
        AS.Stop();
        // The reset waits until the wrong prefab is destroyed; it then clears isCheated, sets the
        // label back to 1/2 and returns the Animator to "idle".
        Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() => 
        {
            two.gameObject.SetActive(true); two.GetComponent<RectTransform>().anchoredPosition = twoPos; 
            isCheated = false;
            Strings.SetText(lapText, "1/2 " + Strings.cur["custom1_228"]);
            startButton.interactable = true;
            GetComponent<Animator>().Play("idle");
        });

    }
}
