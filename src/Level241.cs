/*
 * Runs a counter puzzle with three ButtonExtended buttons: pressing any of them forwards the
 * pointer data to submitarea's OnPointerDown, and releasing clears its dragging flag. Plus and
 * minus change currentCount, whose setter mirrors it into the text field, while submit compares it
 * with correctValue and spawns the correct or wrong prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;

public class Level241 : MonoBehaviour
{
	public DraggableItem submitarea;
	public TextMeshProUGUI inputField;
	public ButtonExtended plusButton, minusButton, submitButton;

	private int _currentCount;
	private int currentCount
    {
		get => _currentCount;
        set
        {
			// Negative values are dropped without touching the text, so pressing minus at 0 leaves
			// the count and the display at 0.
			if (value < 0) return;
			_currentCount = value;
			inputField.text = value.ToString();
		}
    }

	public int correctValue = 9;

	// Start is called before the first frame update
	void Start()
    {
		currentCount = 0;
		plusButton.onPressExtended.AddListener((dat) => 
		{
			submitarea.OnPointerDown(dat);
		});

		minusButton.onPressExtended.AddListener((dat) => 
		{
			submitarea.OnPointerDown(dat);
		});

		submitButton.onPressExtended.AddListener((dat) =>
		{
			submitarea.OnPointerDown(dat);
		});

		plusButton.onRelease.AddListener(() =>
		{
			AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
			currentCount += 1;
			submitarea.dragging = false;
		});

		minusButton.onRelease.AddListener(() =>
		{
			AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
			submitarea.dragging = false;
			currentCount -= 1;
		});

		submitButton.onRelease.AddListener(() =>
		{
			AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
			submitarea.dragging = false;
			// Submit stays usable after a wrong answer; only a match disables it.
			if(currentCount == correctValue)
            {
				submitButton.interactable = false;
				Instantiate(GameManager.instance.correctPrefab, inputField.transform.position, Quaternion.identity, transform)
					.WinOnDestroyed();
			}
			else
            {
				Instantiate(GameManager.instance.wrongPrefab, inputField.transform.position, Quaternion.identity, transform);
			}
		});
    }
}
