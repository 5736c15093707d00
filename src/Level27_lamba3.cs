/*
 * Watches a draggable lamp and, once it has been pulled past half of its parent's width or height
 * in any direction, stops the drag and slides it a further 500 units that way. It then reports
 * this to `Level27` through `lamba3Moved`. `moved` makes this happen only once.
 */
using UnityEngine;
using DG.Tweening;

public class Level27_lamba3 : MonoBehaviour 
{
	public Level27 Level27;
	RectTransform parent;
	RectTransform rt;
	bool moved;
	void Start () 
	{
		rt = GetComponent<RectTransform>();
		parent = transform.parent.GetComponent<RectTransform>();
	}
	void Update () 
	{
		if(moved)
			return;

		// The checks run in the order right, left, up, down, so a lamp past two limits at once
		// takes the first matching direction.
		if( rt.anchoredPosition.x >= parent.rect.width/2 )
		{
			GetComponent<DraggableItem>().enabled = false;
			// `SetRelative` adds 500 to the current X, and `SetSpeedBased` makes 150 a speed in
			// units per second, so the slide takes about 3.3 s.
			rt.DOAnchorPosX(500,150).SetRelative().SetSpeedBased();
			moved = true;
			Level27.lamba3Moved = true;
		}
		else if( rt.anchoredPosition.x <= -parent.rect.width/2 )
		{
			GetComponent<DraggableItem>().enabled = false;
			rt.DOAnchorPosX(-500,150).SetRelative().SetSpeedBased();
			moved = true;
			Level27.lamba3Moved = true;
		}
		else if( rt.anchoredPosition.y >= parent.rect.height/2 )
		{
			GetComponent<DraggableItem>().enabled = false;
			rt.DOAnchorPosY(500,150).SetRelative().SetSpeedBased();
			moved = true;
			Level27.lamba3Moved = true;
		}
		else if( rt.anchoredPosition.y <= -parent.rect.height/2 )
		{
			GetComponent<DraggableItem>().enabled = false;
			rt.DOAnchorPosY(-500,150).SetRelative().SetSpeedBased();
			moved = true;
			Level27.lamba3Moved = true;
		}
	}
}
