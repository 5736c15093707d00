/*
 * Cuts a draggable shape in two when it is dropped while overlapping a trigger, splitting it at
 * the horizontal position of kesgiColl.
 */
using DG.Tweening; 
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level121 : MonoBehaviour
{
	public RectTransform canvas, kesgiColl;
	public TriggerEmitter shape;
	public RectTransform shapeLeft, shapeRight;

	/// <summary>
	/// Tracks only the latest enter or exit, so any exit clears it.
	/// </summary>
	bool isTouching;

	void Start()
	{
		shape.OnTriggerEnter2d.AddListener(coll =>
		{
			isTouching = true;
		});
		shape.OnTriggerExit2d.AddListener(coll =>
		{
			isTouching = false;
		});
		shape.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
		{
			if (isTouching)
			{
				float width = shape.GetComponent<RectTransform>().sizeDelta.x * shape.transform.localScale.x;
				// lineStart is kesgiColl's x relative to the shape; divided by the scaled width it
				// gives the split fraction. For example, width 200, shape x 0 and kesgiColl x 50
				// give 0.25 as shapeLeft's right anchor and shapeRight's left anchor.
				float lineStart = -shape.GetComponent<RectTransform>().anchoredPosition.x + kesgiColl.anchoredPosition.x;
				shapeLeft.anchorMax = new Vector2(lineStart / width, 1);
				shapeLeft.offsetMin = Vector2.zero;
				shapeLeft.offsetMax = Vector2.one;
				shapeRight.anchorMin = new Vector2(lineStart / width, 0);
				shapeRight.offsetMin = Vector2.zero;
				shapeRight.offsetMax = Vector2.one;
				shape.GetComponent<DraggableItem>().enabled = false;
				shape.GetComponent<Image>().enabled = false;
				shapeLeft.gameObject.SetActive(true);
				shapeRight.gameObject.SetActive(true);
				shapeLeft.DOAnchorPosX(-50, 1).SetRelative();
				shapeRight.DOAnchorPosX(50, 1).SetRelative();
				this.WaitAndDo(1.5f, () => {
					Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
				});
			}
		});
	}
}
