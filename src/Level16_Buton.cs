/*
 * Handles a click that ends the level. The click sound plays, the button locks, cizt hides and
 * this object's AudioSource stops. One second later, corr is spawned under parent, and its
 * destruction calls GameManager.instance.LevelPassed.
 */
using UnityEngine;
using UnityEngine.UI;
public class Level16_Buton : MonoBehaviour
{
    public Transform parent;
    public GameObject cizt;
    public AutoDestroySelf corr;

    private void Start()
    {
        
        var btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            btn.interactable = false;
            cizt.SetActive(false);

            GetComponent<AudioSource>().Stop();
            this.WaitAndDo(1f,()=> {

                Instantiate(corr, parent.transform.position, Quaternion.identity,parent).OnDestroyed(() =>
                {
                    GameManager.instance.LevelPassed();
                });
            });
        });
    }


}
