/*
 * A light puzzle: four buttons toggle three lamp images, and the level is won once lamps 1 and 2
 * are both lit and the third lamp has been dragged away. Each button listener flips its own
 * `btnNOn` flag and swaps the button sprite, and also changes one or more lamp states. The
 * `lamba3Moved` flag is set from outside by `Level27_lamba3`. `Update` polls the combined
 * condition every frame until the win is triggered.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level27 : MonoBehaviour 
{
	public Button btn1, btn2, btn3, btn4;
	public Image lamba1, lamba2, lamba3;
	public Sprite lambaOn, lambaOff;
	public Sprite btnOn, btnOff;
	/// <summary>
	/// Each lamp's bool is kept in step with its sprite, so every state change below also reassigns
	/// the sprite.
	/// </summary>
	bool lamba1State, lamba2State, lamba3State;
	bool btn1On, btn2On, btn3On, btn4On;
	public bool lamba3Moved;
	bool over;
	void Start () 
	{
		btn1.onClick.AddListener(()=>
		{
			AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
			lamba1State = !lamba1State;
			lamba1.sprite = lamba1State ? lambaOn : lambaOff;

			btn1On = !btn1On;
			btn1.image.sprite = btn1On ? btnOn : btnOff;

			// When lamps 1 and 2 end up lit together, lamp 3 is forced off.
			if(lamba1State && lamba2State)
			{
				lamba3State = false;
				lamba3.sprite = lamba3State ? lambaOn : lambaOff;
			}
		});
		btn2.onClick.AddListener(()=>
		{
			AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
			lamba1State = !lamba1State;
			lamba1.sprite = lamba1State ? lambaOn : lambaOff;

			lamba2State = !lamba2State;
			lamba2.sprite = lamba2State ? lambaOn : lambaOff;

			// Button 2 toggles lamps 1 and 2 together and always leaves lamp 3 off.
			if(lamba3State)
			{
				lamba3State = false;
				lamba3.sprite = lambaOff;
			}

			btn2On = !btn2On;
			btn2.image.sprite = btn2On ? btnOn : btnOff;
		});
		btn3.onClick.AddListener(()=>
		{
			AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);

			lamba2State = !lamba2State;
			lamba2.sprite = lamba2State ? lambaOn : lambaOff;

			btn3On = !btn3On;
			btn3.image.sprite = btn3On ? btnOn : btnOff;

			if(lamba1State && lamba2State)
			{
				lamba3State = false;
				lamba3.sprite = lamba3State ? lambaOn : lambaOff;
			}
		});
		btn4.onClick.AddListener(()=>
		{
			AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
			// Lamps are set from btn4On before it flips: from false, lamps 1 and 2 turn on and
			// lamp 3 off; the next press reverses all three.
			lamba1State = !btn4On;
			lamba1.sprite = lamba1State ? lambaOn : lambaOff;

			lamba2State = !btn4On;
			lamba2.sprite = lamba2State ? lambaOn : lambaOff;

			lamba3State = btn4On;
			lamba3.sprite = lamba3State ? lambaOn : lambaOff;

			btn4On = !btn4On;
			btn4.image.sprite = btn4On ? btnOn : btnOff;
		});
	}
	void Update () 
	{
		if(over)
			return;

		if(lamba1State && lamba2State && lamba3Moved)
		{
			// `over` stops this block running again on later frames, and disabling the buttons
			// freezes the lamp states.
			over = true;
			btn1.interactable = btn2.interactable = btn3.interactable = btn4.interactable = false;
			Instantiate(GameManager.instance.correctPrefab,transform.position,Quaternion.identity,transform)
				.OnDestroyed( () => GameManager.instance.LevelPassed());
		}
	}
}
