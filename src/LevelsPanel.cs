/*
 * Builds the paged level list. Start spawns one LevelPage per five levels, wires each page's back
 * and forward buttons to OpenPage, and shows only the page holding the last unlocked level. The
 * list shows Count - 2 levels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelsPanel : MonoBehaviour
{

    [SerializeField]
    private LevelPage levelPagePrefab;
    
    private List<GameObject> pages;



    private void Start()
    {
        pages = new List<GameObject>();

        // With 53 entries, (53 - 2) / 5 = 10.2 rounds up to 11 pages; with 52 entries, 50 / 5
        // gives exactly 10.
        int pCount = Mathf.CeilToInt((GameManager.instance.currentLanguageLevelList.Count - 2) / 5f);
        for (int i = 0; i < pCount; i++)
        {
            // Copies i so each page's button listeners capture their own page index.
            int curInd = i;

            LevelPage page = Instantiate(levelPagePrefab, transform, false);
            if (i == 0)
            {
                page.backButton.gameObject.SetActive(false);
            }
            else
            {
                page.backButton.onClick.AddListener(() => OpenPage(curInd - 1));
            }
            if (i == pCount - 1)
            {
                page.forwardButton.gameObject.SetActive(false);
            }
            else
            {
                page.forwardButton.onClick.AddListener(() => OpenPage(curInd + 1));
            }
            for (int j = 0; j < 5; j++)
            {
                // Hides slots past level Count - 2: with 53 entries, page 10 slot 0 is level 51
                // and slot 1, at index 51 > 50, is hidden.
                if (i * 5 + j > GameManager.instance.currentLanguageLevelList.Count - 3)
                {
                    page.buttons[j].gameObject.SetActive(false);
                }
                else
                {
                    page.buttons[j].Init(i * 5 + j + 1);
                }
            }

            pages.Add(page.gameObject);
        }
        
        // Opens the page holding lastUnlockedLevel, clamped to a valid index: page i holds levels
        // 5i+1 to 5i+5, so level 5 gives page 0 and level 6 page 1.
        int tCurPage = Mathf.Clamp((GameManager.instance.lastUnlockedLevel - 1) / 5, 0, pages.Count - 1);
        for (int i = 0; i < pages.Count; i++)
        {
            pages[i].SetActive(i == tCurPage);
        }
    }

    public void Close()
    {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        // Leaves the list by reopening the current level.
        GameManager.instance.OpenLevel(GameManager.instance.currentLevel);
    }
    /// <summary>
    /// Shows only the page at pageIndex; an index outside the list hides every page.
    /// </summary>
    public void OpenPage(int pageIndex)
    {
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
        for (int i = 0; i < pages.Count; i++)
        {
            pages[i].SetActive(i == pageIndex);
        }
    }
}
