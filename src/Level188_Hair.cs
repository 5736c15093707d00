/*
 * Turns a draggable hair piece into a pull-off puzzle. Each frame it checks how far the piece has
 * moved from where it started and whether it has reached any canvas edge. Moving it past
 * distThreshold swaps its sprite once. Reaching an edge disables dragging, slides the piece off
 * screen and runs Win, which swaps the crying baby for the happy one and schedules the success
 * effect.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level188_Hair : MonoBehaviour {
    public AudioClip outSound;
    public AudioClip blinkSound;

    public Sprite sprite2;

    public GameObject bebeCry;
    public GameObject bebeHappy;

    public float distThreshold = 50f;
    public float horizontalThreshold = 170f;
    public float verticalThreshold = 35f;

    public RectTransform canvas;

    private RectTransform rt;
    private Vector2 startPos = Vector2.zero;
    private bool moved;

    private Image img;

    void Start () {
        img = GetComponent<Image>();
        rt = GetComponent<RectTransform>();
        startPos = rt.anchoredPosition;
    }
	
	void Update () {
        // The sprite check runs before the moved guard, so it still works while the piece flies
        // away; comparing against sprite2 limits the sound to a single play.
        if (img.sprite != sprite2 && Vector2.Distance(startPos, rt.anchoredPosition) > distThreshold) {
            AudioManager.instance.Play(blinkSound);
            img.sprite = sprite2;
        }
        if (moved)
            return;
        // Edge test example: with a canvas 1080 wide and the default 170, half the width is 540,
        // so this branch fires once anchored x reaches 370.
        if (rt.anchoredPosition.x + horizontalThreshold >= canvas.rect.width / 2f) {
            GetComponent<DraggableItem>().enabled = false;
            // SetSpeedBased makes 150 a speed in units per second, so the relative 500-unit slide
            // takes about 3.3 seconds.
            rt.DOAnchorPosX(500, 150).SetRelative().SetSpeedBased();
            moved = true;
            Win();
        } else if (rt.anchoredPosition.x - horizontalThreshold <= -canvas.rect.width / 2f) {
            GetComponent<DraggableItem>().enabled = false;
            rt.DOAnchorPosX(-500, 150).SetRelative().SetSpeedBased();
            moved = true;
            Win();
        }else if (rt.anchoredPosition.y + verticalThreshold >= canvas.rect.height / 2f) {
            GetComponent<DraggableItem>().enabled = false;
            rt.DOAnchorPosY(500, 150).SetRelative().SetSpeedBased();
            moved = true;
            Win();
        }else if (rt.anchoredPosition.y - verticalThreshold <= -canvas.rect.height / 2f) {
            GetComponent<DraggableItem>().enabled = false;
            rt.DOAnchorPosY(-500, 150).SetRelative().SetSpeedBased();
            moved = true;
            Win();
        }
	}

    private void Win() {
        outSound.Play();
        bebeCry.SetActive(false);
        bebeHappy.SetActive(true);
        this.WaitAndDo(1, () => { Instantiate(GameManager.instance.correctPrefab, transform.parent).WinOnDestroyed(); });
    }
}
