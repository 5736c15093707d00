/*
 * Lets the player pick 1 to 5 stars and submit a rating, then plays a prefab and moves on to the
 * next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class LevelRate : MonoBehaviour
{
    public AutoDestroySelf correctPrefab;
    public Button submitButton;
    public Button[] stars;
    public Sprite starEmpty;
    public Sprite starFull;

    public int curStar;

    private void Start()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            // A per-iteration copy, so each listener keeps its own index instead of the final loop
            // value.
            int curInd = i;
            stars[i].onClick.AddListener(() =>
            {
                curStar = curInd + 1;
                for (int j = 0; j < stars.Length; j++)
                {
                    stars[j].image.sprite = (j <= curInd) ? starFull : starEmpty;
                }
            });
        }

        submitButton.onClick.AddListener(() =>
        {
            // Disabled at once, so the store opening and prefab spawning run a single time.
            submitButton.interactable = false;
            // curStar stays 0 if no star was clicked; submit then skips the store but still
            // continues.
            if (curStar >= 4)
            {
                Application.OpenURL("market://details?id=" + Application.identifier);
            }
            Instantiate(correctPrefab, stars[2].transform.position, Quaternion.identity, transform).OnDestroyed(() =>
            {
                // Runs once the spawned prefab destroys itself, opening the level after
                // GetRateAfterLevel.
                GameManager.instance.OpenLevel(RemoteConfigController.GetRateAfterLevel() + 1);
            });
        });
    }

}
