/*
 * A drag-then-press level in which a single button either forwards its press to a draggable item
 * or, once that item has been dragged high enough, wins the level. `Update` recomputes `canClick`
 * every frame from the item's anchored Y position, and the press listener reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level270 : MonoBehaviour 
{
	public DraggableItem di;
	public float maxY = 500;
	public ButtonExtended btn;
	public bool canClick;
	RectTransform diRT;
	void Start () 
	{
		diRT = di.GetComponent<RectTransform>();
		btn.onPressExtended.AddListener( data => 
			{
				if(canClick)
				{
					btn.interactable = false;
					Instantiate(GameManager.instance.correctPrefab,btn.transform.position,Quaternion.identity,transform)
						.WinOnDestroyed();
					di.enabled = false;
				}
				else
					di.OnPointerDown(data);
			});
	}
	void Update () 
	{
		canClick = diRT.anchoredPosition.y >= maxY;
	}
}
