/*
 * Wins once something has stayed overlapping the dog's trigger for `timeMax` seconds without a
 * break. Leaving the trigger resets the timer, and the background is pinned to its start position
 * every frame.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level277 : MonoBehaviour 
{
	public TriggerEmitter dog;
	public Transform bg;
	public DraggableItem di;
	public float timeMax = 1.5f;
	public float timeCur;

	bool over;
	bool isTouching;

	Vector2 bgPos = Vector2.zero;
	void Start () 
	{
		bgPos = bg.position;

		dog.OnTriggerEnter2d.AddListener (coll => {
			isTouching = true;
		});
		dog.OnTriggerExit2d.AddListener (coll => {
			isTouching = false;
			timeCur = 0;
		});
	}
	void LateUpdate () 
	{
		// Reapplying the saved position each `LateUpdate` undoes any movement of `bg` from earlier
		// in the frame.
		bg.position = bgPos;

		if (isTouching) 
		{
			if (over)
				return;
			
			// At the 1.5 s default and 60 fps, this takes about 90 consecutive overlapping frames.
			timeCur += Time.deltaTime;
			if (timeCur >= timeMax) {
				over = true;
				Instantiate (GameManager.instance.correctPrefab, dog.transform.position, Quaternion.identity, transform).WinOnDestroyed ();
				di.enabled = false;
			}
		}	
	}
}
