/*
 * Reads a level number typed into the sibling InputField, and GoToNextLevel then opens the level
 * after it through GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputFieldMgr : MonoBehaviour {

    InputField inputLevelsText;

    int level;

	void Awake () {
    }

    public virtual void Start()
    {
        inputLevelsText = transform.GetComponent<InputField>();
        inputLevelsText.onValueChanged.AddListener(InputLevelsOnValueChanged);
    }
	
	public virtual  void InputLevelsOnValueChanged(string str)
    {
        Debug.Log("InputLevelsOnValueChanged" + inputLevelsText.text);
        int parsed;
        // Text that does not parse, such as an empty field, leaves level at its last good value,
        // which starts at 0.
        if (int.TryParse(inputLevelsText.text, out parsed))
            level = parsed;
    }

    public void GoToNextLevel()
    {
        Debug.Log("GameManager.instance.currentLevel" + GameManager.instance.currentLevel);
        if (level > 2)
            GameManager.instance.bonusCounter++;
        // Either way, typing 7 opens level 8.
        if (level == RemoteConfigController.GetRateAfterLevel())
        {
            GameManager.instance.OpenLevel(level + 1);
            return;
        }

        GameManager.instance.OpenLevel(level + 1);
    }
}
