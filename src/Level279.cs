/*
 * A three-step swipe puzzle. `Start` maps the item's seven swipe options onto directions 0, 1 and
 * 2, and `Swipe` accepts them only in the order 0, 1, 2, with one accepted swipe per press.
 * `isFresh` is cleared on an accepted step and set again by `Update` when the mouse button is
 * released.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level279 : MonoBehaviour 
{
	public AudioClip ses;
	public Image ninja;
	public Sprite[] ninjaSprites;
	public SwipeableItem item;

	bool isFresh = true;
	int count;
	void Start () {
		// Options 1 and 4 map to direction 0; options 0, 2 and 3 map to direction 1; options 5 and
		// 6 map to direction 2.
		item.swipeOptions [0].onSwiped.AddListener (() => 
			{
				Swipe (1);
			});
		item.swipeOptions [1].onSwiped.AddListener (() => 
			{
				Swipe (0);
			});
		item.swipeOptions [2].onSwiped.AddListener (() => 
			{
				Swipe (1);
			});
		item.swipeOptions [3].onSwiped.AddListener (() => 
			{
				Swipe (1);
			});
		item.swipeOptions [4].onSwiped.AddListener (() => 
			{
				Swipe (0);
			});
		item.swipeOptions [5].onSwiped.AddListener (() => 
			{
				Swipe (2);
			});
		item.swipeOptions [6].onSwiped.AddListener (() => 
			{
				Swipe (2);
			});
	}
	void Swipe(int dir)
	{
		if (!isFresh)
			return;
		
		// `count` is the next expected step, so, for example, a direction-1 swipe while `count` is
		// 0 does nothing.
		if(dir == 0 && count == 0)
		{
			ses.Play ();
			ninja.sprite = ninjaSprites [0];
			count++;
			isFresh = false;
		}
		else if(dir == 1 && count == 1)
		{
			ses.Play ();
			ninja.sprite = ninjaSprites [1];
			count++;
			isFresh = false;
		}
		else if(dir == 2 && count == 2)
		{
			ses.Play ();
			this.WaitAndDo (0.5f, () => {
				Instantiate(GameManager.instance.correctPrefab,transform)
					.WinOnDestroyed();
			});
			// `isFresh` stays set here, but `count` rising to 3 means no branch can match again.
			count++;
		}
	}
	void Update()
	{
		if (Input.GetMouseButtonUp (0))
			isFresh = true;
	}
}
