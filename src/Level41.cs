using TMPro;
using UnityEngine;

public class Level41 : MonoBehaviour
{
    public TextMeshProUGUI[] levelNumber;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < levelNumber.Length; i++)
        {
            // Every assigned text shows the current level number.
            levelNumber[i].text = GameManager.instance.currentLevel.ToString();
        }
    }
}
