using UnityEngine;
using UnityEngine.UI;
public class Level17_100 : MonoBehaviour
{
    public AudioClip ses;
    public GameObject stuff;
    public AutoDestroySelf corr;
    public Transform parent;

    /// <summary>
    /// Any collider entering fires this, and nothing stops a second entry from starting another
    /// pass.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        ses.Play();
        stuff.SetActive(false);
        // The success object is created half a second later, and the level passes only when it is
        // destroyed.
        this.WaitAndDo(0.5f, () =>
        {
            Instantiate(corr, parent.transform.position, Quaternion.identity,parent).OnDestroyed(() =>
            {
                GameManager.instance.LevelPassed();
            });
        });
    }
}
