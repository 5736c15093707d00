/*
 * On the first "Player" trigger contact, spawns corr at the parent's position under the parent,
 * and passes the level when that object is destroyed. The over flag ignores any later contacts.
 */
using UnityEngine;

public class Level23_red : MonoBehaviour
{
    public AutoDestroySelf corr;
    private bool over;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            if (over)
                return;

            over = true;
            Instantiate(corr, transform.parent.position, Quaternion.identity, transform.parent).OnDestroyed(() =>
            {
                GameManager.instance.LevelPassed();
            });
        }
    }
}
