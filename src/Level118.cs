/*
 * Wires one button that plays a sound and the Animator state "anim", and a draggable soup whose
 * first trigger contact wins the level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level118 : MonoBehaviour
{
	public AudioClip civiSokmeSound;
	public TriggerEmitter soup;
	public ButtonExtended btn;
	public AudioClip bardakAudio;
	void Start()
	{
		btn.onPress.AddListener(() =>
		{
			civiSokmeSound.Play();
			// Disabling the button makes the press a one-time action.
			btn.enabled = false;
			GetComponent<Animator>().Play("anim");
		});
		
		soup.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
		{
			soup.transform.GetChild(0).gameObject.SetActive(false);
		});
		soup.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
		{
			soup.transform.GetChild(0).gameObject.SetActive(true);
		});
		soup.OnTriggerEnter2d.AddListener(coll =>
		{
			// Any collider counts; dragging is switched off so the soup stays where it landed
			// until the win half a second later.
			soup.GetComponent<DraggableItem>().enabled = false;
			this.WaitAndDo(0.5f, () => {
				Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
			});
		});
	}

	public void BardakSes()
    {
		AudioManager.instance.Play(bardakAudio);
	}
}
