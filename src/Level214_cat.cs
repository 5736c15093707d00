/*
 * The level is won by tapping the cat. The first press disables its button, so it fires once, and
 * spawns the correct prefab at the cat under its parent, ending the level through WinOnDestroyed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Level214_cat : MonoBehaviour
{
    void Start()
    {
        GetComponent<ButtonExtended>().onPress.AddListener(() =>
        {
            GetComponent<ButtonExtended>().enabled = false;
            Instantiate(GameManager.instance.correctPrefab, transform.position, Quaternion.identity, transform.parent).WinOnDestroyed();
        });
    }

    void Update()
    {

    }
}
