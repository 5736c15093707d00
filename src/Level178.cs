/*
 * Runs a race in which the player drags the road yol vertically between yolBot and yolTop before
 * pressing go. Go locks the road and tweens each car 2500 units right, relative to where it is, at
 * speed speeds[i]. A trigger on car1 or car2 fails the race, and Res puts everything back once the
 * wrong prefab is destroyed. A trigger on car3 wins.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins;
using UnityEngine.UI;

public class Level178 : MonoBehaviour
{
    public AudioClip raceSound;

    public Button goBtn;
    public Transform yol;
    public Transform yolTop;
    public Transform yolBot;

    /// <summary>
    /// Used with SetSpeedBased, so each entry is units per second; at 500 a car takes 5 seconds to
    /// cover the 2500 units.
    /// </summary>
    public float[] speeds;
    public TriggerEmitter car1;
    public TriggerEmitter car2;
    public TriggerEmitter car3;

    private bool over;

    private Vector2[] poses;

    // Start is called before the first frame update
    void Start()
    {
        poses = new Vector2[] { car1.transform.position, car2.transform.position, car3.transform.position };
        goBtn.onClick.AddListener(() =>
        {
            goBtn.interactable = false;
            AudioManager.instance.Play(raceSound);
            yol.GetComponent<DraggableItem>().enabled = false;
            // SetId with the car lets DOTween.Kill(car1) and the others stop that car's tween
            // alone.
            car1.GetComponent<RectTransform>().DOAnchorPosX(2500, speeds[0]).SetRelative().SetSpeedBased().SetId(car1);
            car2.GetComponent<RectTransform>().DOAnchorPosX(2500, speeds[1]).SetRelative().SetSpeedBased().SetId(car2);
            car3.GetComponent<RectTransform>().DOAnchorPosX(2500, speeds[2]).SetRelative().SetSpeedBased().SetId(car3);
        });
        car1.OnTriggerEnter2d.AddListener((coll) =>
        {
            Fail();
        });
        car2.OnTriggerEnter2d.AddListener((coll) =>
        {
            Fail();
        });
        car3.OnTriggerEnter2d.AddListener((coll) =>
        {
            Win();
        });
    }

    void LateUpdate()
    {
        // Runs after the drag has moved the road and pulls its y back between yolBot and yolTop,
        // leaving x and z as they are.
        yol.transform.position = new Vector3(yol.transform.position.x, Mathf.Clamp(yol.transform.position.y, yolBot.position.y, yolTop.position.y), yol.transform.position.z);
    }

    /// <summary>
    /// Any hit on car1 or car2 stops all cars and resets after the wrong animation, unless the race
    /// is already over.
    /// </summary>
    private void Fail()
    {
        if (over) { return; }
        over = true;
        DOTween.Kill(car1);
        DOTween.Kill(car2);
        DOTween.Kill(car3);
        AudioManager.instance.Stop(raceSound);
        Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res);
    }

    private void Win()
    {
        // Guards against car3 triggering more than once or after a failed race.
        if (over) { return; }
        over = true;
        // Only car3's tween is stopped here; car1 and car2 keep moving.
        DOTween.Kill(car3);
        this.WaitAndDo(0.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
    }
    private void Res()
    {
        // Clears over so that the next race can fail or win again.
        over = false;
        car1.transform.position = poses[0];
        car2.transform.position = poses[1];
        car3.transform.position = poses[2];
        // Puts the road through its pointer-up path and moves it back to yolTop before dragging is
        // turned on again.
        yol.GetComponent<DraggableItem>().OnPointerUp(null);
        yol.transform.position = yolTop.position;
        yol.GetComponent<DraggableItem>().enabled = true;
        goBtn.interactable = true;
    }
}
