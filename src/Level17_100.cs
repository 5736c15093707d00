/*
 * Passes the level on a 2D trigger entry: it plays ses and hides stuff, then half a second later
 * spawns corr under parent, and corr's destruction calls LevelPassed.
 */
using UnityEngine;
using UnityEngine.UI;
public class Level17_100 : MonoBehaviour
{
    public AudioClip ses;
    public GameObject stuff;
    public AutoDestroySelf corr;
    public Transform parent;
    private bool over = false;

    /// <summary>
    /// The first collider entering fires this; later entries are ignored.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (over)
            return;

        over = true;
        ses.Play();
        stuff.SetActive(false);
        this.WaitAndDo(0.5f, () =>
        {
            Instantiate(corr, parent.transform.position, Quaternion.identity,parent).OnDestroyed(() =>
            {
                GameManager.instance.LevelPassed();
            });
        });
    }
}
