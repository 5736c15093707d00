/*
 * Turns the sheep black, or uses a goat variant under the IN language, on every trigger entry. The
 * static over flag is shared by all instances and reset in Start, so only the first entry spawns
 * the correct prefab at this position under its parent after 1.5 seconds. Destroying that prefab
 * passes the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level29_Sheep : MonoBehaviour
{
    public AudioClip sound;
    public static bool over;
    public Sprite black;
    public Sprite goatSprite, goatBlackSprite;

    void Start()
    {
        if (Strings.curLang == Strings.Language.IN)
        {
            GetComponent<Image>().sprite = goatSprite;
        }

        over = false;
    }

    void OnTriggerEnter2D(Collider2D collision) 
    {        
        AudioManager.instance.Play(sound);
        if (Strings.curLang == Strings.Language.IN)
        {
            GetComponent<Image>().sprite = goatBlackSprite;
        }
        else
        {
            GetComponent<Image>().sprite = black;
        }
        if(over)
        {
            return;
        }
        over = true;

        this.WaitAndDo(1.5f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform.parent).OnDestroyed(()=>
            {
                GameManager.instance.LevelPassed();
            });
        });
    }
}
