/*
 * Subclass of InputFieldMgr that hooks its own field to an empty handler, so the inherited level
 * stays 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputFieldInLevelMgr : InputFieldMgr
{

    InputField inputLevelsText;
    public override void Start()
    {
        inputLevelsText = transform.GetComponent<InputField>();
        inputLevelsText.onValueChanged.AddListener(InputLevelsOnValueChanged);
    }
    public override void InputLevelsOnValueChanged(string str)
    {
    }
    public void BtnYes()
    {
    }
}
