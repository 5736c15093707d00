/*
 * Implements a numeric keypad: each numpad button appends its own array index as a digit, up to
 * five characters. Clear empties the display, and OK compares the text with "67", spawning a
 * correct icon that passes the level when destroyed, or a wrong icon otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class Level24 : MonoBehaviour
{
	public AutoDestroySelf wrongIconPrefab;
	public AutoDestroySelf correctIconPrefab;

	public TextMeshProUGUI inputField;
	public Button[] numpadButtons;
	public Button clearButton;
	public Button okButton;

    // Start is called before the first frame update
    void Start()
    {
		clearButton.onClick.AddListener(()=> { inputField.text = string.Empty; });
		okButton.onClick.AddListener(()=> 
		{
			if(inputField.text == "67")
			{
				okButton.interactable = false;
				Instantiate(correctIconPrefab, inputField.transform.position, Quaternion.identity, transform).OnDestroyed(() => { GameManager.instance.LevelPassed(); });
			}
			else
			{
				Instantiate(wrongIconPrefab, inputField.transform.position, Quaternion.identity, transform);
			}
		});

		for (int i = 0; i < numpadButtons.Length; i++)
		{
			// Copying i gives each closure its own digit; capturing the shared loop variable would
			// make every button append the final value.
			var myNumber = i;
			numpadButtons[i].onClick.AddListener(()=>
			{
				AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
				if(inputField.text.Length < 5)
				{
					inputField.text += myNumber.ToString();
				}
			});
		}
    }
}
