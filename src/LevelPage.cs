/*
 * Holds one page's level buttons and its back and forward buttons, which LevelsPanel fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPage : MonoBehaviour
{
    public LevelPanel_LevelButton[] buttons;
    public Button backButton;
    public Button forwardButton;
}
