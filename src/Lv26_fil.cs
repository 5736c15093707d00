/*
 * When the player first enters this trigger, opens the fridge, plays a sound and hides itself.
 * After a wait it spawns corr at the fridge, and passes the level when corr is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Lv26_fil:MonoBehaviour
{
    public AutoDestroySelf corr;
    public Image fridge;
    public Sprite fridgeOpen;
    bool over;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // over makes later entries do nothing, so the level is passed only once.
            if (over) return;
            over = true;
            fridge.sprite = fridgeOpen;
            GetComponent<AudioSource>().Play();
            GetComponent<Image>().enabled = false;
            this.WaitAndDo(1, () => 
            {
                Instantiate(corr, fridge.transform.position, Quaternion.identity, transform.parent).OnDestroyed(()=> 
                {
                    GameManager.instance.LevelPassed();
                });
            });
        }
    }
}
