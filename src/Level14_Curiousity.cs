/*
 * Meows every five seconds until a Player-tagged collider enters this object's trigger. It then
 * plays the death sound, turns off dragging, swaps that collider's image to the dead sprite at
 * native size, and passes the level when the correct effect is destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Level14_Curiousity : MonoBehaviour
{
    public AudioClip miyav;
    public AudioClip die;
    public AutoDestroySelf corr;
    public Sprite deadCat;

    public Transform panel;

    void Start()
    {
        StartCoroutine(miyavla());
    }

	private void OnTriggerEnter2D(Collider2D collision)
	{
        if(collision.CompareTag("Player"))
        {
            over = true;
            AudioManager.instance.Play(die);
            GetComponent<DraggableItem>().enabled = false;
            collision.GetComponent<Image>().sprite = deadCat;
            collision.GetComponent<Image>().SetNativeSize();
            Instantiate(corr, panel.position, Quaternion.identity, panel).OnDestroyed(()=>
            {
                GameManager.instance.LevelPassed();
            });
        }
    }

    bool over = false;

    IEnumerator miyavla()
    {
        // over is checked only after each five-second wait, so the loop ends at the next check
        // without playing again.
        while (!over)
        {
            AudioManager.instance.Play(miyav);
            yield return new WaitForSeconds(5);
        }
    }
}
