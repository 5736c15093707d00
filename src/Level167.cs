/*
 * Counts presses on btns. Each press turns off that button's raycast target so it counts once and
 * shows its first child. When every button has been pressed, the success prefab is spawned.
 */
using DG.Tweening;
using UnityEngine;

public class Level167 : MonoBehaviour
{
    public ButtonExtended[] btns;
    int count;

    void Start()
    {
        foreach (var item in btns)
        {
            item.onPress.AddListener(() =>
            {
                item.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
                count++;
                item.transform.GetChild(0).gameObject.SetActive(true);
                if (count == btns.Length)
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                }
            });
        }
    }
}
