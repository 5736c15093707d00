/*
 * When the Player collides with the cloud, the cloud plays its own sound and animation. It
 * disables its collider and dragging so this happens only once. After 1.3 s it plays gulmeClip
 * through ciglikSource and wins.
 */
using UnityEngine;

public class Level32_new_cloud : MonoBehaviour
{
    public Animator anim;
    public AudioSource ciglikSource;
    public AudioClip gulmeClip;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("Player"))
        {
            GetComponent<AudioSource>().Play();
            ciglikSource.Stop();
            ciglikSource.clip = gulmeClip;
            // The swapped clip plays once, without looping.
            ciglikSource.loop = false;
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<DraggableItem>().enabled = false;
            anim.Play("anim");
            this.WaitAndDo(1.3f, () =>
            {
                ciglikSource.Play();

                Instantiate(GameManager.instance.correctPrefab, transform.parent).WinOnDestroyed();
            });
        }
    }
}
