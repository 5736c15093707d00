/*
 * Runs a level won by holding the device upside down. While GameManager.orientation is
 * PortraitUpsideDown, Update fades girlRedSad in over 2 seconds and plays kızarSound. Turning the
 * device back first cancels the fade and stops the sound. When the fade completes, girlRedHappy
 * replaces girlRedSad, the question marks hide, ampul pops in, and the success prefab follows a
 * second later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level163 : MonoBehaviour
{
    public AudioClip kızarSound;
    public AudioClip ampulSound;
    public Image girlWhiteSad;
    public Image girlRedSad;
    public Image girlRedHappy;
    public GameObject[] questionsMarks;
    public Transform ampul;
    /// <summary>
    /// Non-null while the fade runs; keeps the fade from restarting every frame and tells Update a
    /// reset is needed.
    /// </summary>
    Tween t;
    /// <summary>
    /// Set when the fade completes; after that, Update returns at once.
    /// </summary>
    bool over;

    // Update is called once per frame
    void Update()
    {
        if (over)
        {
            return;
        }

        var orientation = GameManager.orientation;

        if(orientation == DeviceOrientation.PortraitUpsideDown && t == null)
        {
            AudioManager.instance.Play(kızarSound);
            // Tweens v from 0 to 1 over 2 seconds and writes it as girlRedSad's alpha.
            t = DOTween.To(v =>
            {
                girlRedSad.color = new Color(1, 1, 1, v);
            }, 0, 1, 2).OnComplete(() =>
               {
                   
                   over = true;
                   girlRedSad.gameObject.SetActive(false);
                   girlRedHappy.gameObject.SetActive(true);
                   foreach (var item in questionsMarks)
                   {
                       item.SetActive(false);
                   }

                   ampul.gameObject.SetActive(true);
                   // Starting at zero scale lets OutBack grow ampul to 2 with a brief overshoot.
                   ampul.localScale = Vector3.zero;
                   ampul.DOScale(2, 0.5f).SetEase(Ease.OutBack);
                   AudioManager.instance.Play(ampulSound);
                   this.WaitAndDo(1, () =>
                   {
                       Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                   });

               });
        }
        else if( t != null && orientation != DeviceOrientation.PortraitUpsideDown)
        {
            t.Kill();
            t = null;
            girlRedSad.color = new Color(1, 1, 1, 0);
            AudioManager.instance.Stop(kızarSound);
        }
    }
}
