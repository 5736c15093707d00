/*
 * On the first trigger contact, swaps the window to its broken version and turns off this stone's
 * dragging. It then spawns the correct prefab 1.5 seconds later; the over flag ignores every later
 * contact.
 */
using UnityEngine;

public class Level175_Stone : MonoBehaviour
{
    public GameObject windowNormal;
    public GameObject windowBroke;

    private bool over;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (over) { return; }
        over = true;
        windowNormal.SetActive(false);
        windowBroke.SetActive(true);
        GetComponent<DraggableItem>().enabled = false;
        this.WaitAndDo(1.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
    }
}
