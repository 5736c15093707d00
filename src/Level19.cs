/*
 * Waits for the phone to be turned upside down. It then shrinks the tear image to nothing over
 * three seconds, makes the baby smile with a one-shot sound, and passes the level once the success
 * effect is destroyed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level19 : MonoBehaviour {

    public AutoDestroySelf corr;
    public RectTransform gozyasi;

    private bool gameEnd;

    public Image baby;
    public Sprite babySmiling;

    public AudioClip smileSound;

    void Start () {
    }
	
	void Update () {
        if (!gameEnd && GameManager.orientation == DeviceOrientation.PortraitUpsideDown) {
            gameEnd = true;

            RawImage gozImage = gozyasi.GetComponent<RawImage>();

            float gozyasiHeight = gozyasi.sizeDelta.y;

            // The tween runs f from 1 to 0 and scales the height and the UV height by the same
            // factor, so the texture is cropped rather than squashed.
            DOTween.To((float f) => {
                gozyasi.sizeDelta = new Vector2(gozyasi.sizeDelta.x, gozyasiHeight * f);
                gozImage.uvRect = new Rect(0, gozImage.uvRect.y, gozImage.uvRect.width, f);
            },1,0,3).OnComplete(() => {
                baby.sprite = babySmiling;
                AudioSource source = GetComponent<AudioSource>();
                source.Stop();
                source.loop = false;
                source.clip = smileSound;
                source.Play();

                Instantiate(corr, transform.position, Quaternion.identity, transform).OnDestroyed(() => GameManager.instance.LevelPassed());
            });
        }
    }
}
