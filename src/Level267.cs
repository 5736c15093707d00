/*
 * Loops a cry sound until the trigger on this object fires; then help text appears, and a second
 * later the door opens and the hero moves to heroTargetPos. When the hero arrives, the bully and
 * kid sprites change, crying stops, the text is replaced from Strings.cur and the level wins one
 * second after that.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;
using DG.Tweening;


public class Level267 : MonoBehaviour
{

    public AudioClip doorSound;
    public AudioClip crySound;
    public AudioClip happySound;
    public AudioClip victorySound;
    public Image bully;
    public Sprite bullySprite2;
    public Image kid;
    public Sprite kidSprite2;
    public Image door;
    public Sprite doorSprite2;
    public Transform hero;
    public TextMeshProUGUI helpText;
    public Transform heroTargetPos;


    private bool over;


    void Start()
    {
        StartCoroutine(PlayCry());
        GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener(coll => {
            GetComponent<TriggerEmitter>().enabled = false;
            AudioManager.PlaySnap();
            helpText.gameObject.SetActive(true);
            // The object's own text is hidden as helpText takes its place.
            GetComponent<TextMeshProUGUI>().enabled = false;

            this.WaitAndDo(1f, () => {
                doorSound.Play();
                victorySound.Play(0.2f);
                door.sprite = doorSprite2;
                hero.gameObject.SetActive(true);
                hero.DOMove(heroTargetPos.position, 1f).OnComplete(() => {
                    bully.sprite = bullySprite2;
                    kid.sprite = kidSprite2;
                    
                    over = true;
                    // Setting over ends PlayCry at its next check, and this call silences a cry
                    // that is already playing.
                    AudioManager.instance.Stop(crySound);
                    happySound.Play();

                    helpText.text = Strings.cur["custom2_267"];
                    this.WaitAndDo(1f, () => {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                    
                });
            });
        });
    }

    private IEnumerator PlayCry()
    {
        while (true)
        {
            crySound.Play();
            yield return new WaitForSeconds(5f);
            // over is read only after each five-second wait, so a cry started before the end is
            // not followed by another.
            if (over) yield break;
        }
    }

}
