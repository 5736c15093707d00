/*
 * Runs a drag-and-drop feeding chain among four TriggerEmitter items that each carry a
 * DraggableItem. The steps must happen in order: leaf onto an object named "cekirge" sets
 * cekirgeFed, then cekirge onto "mouse" while cekirgeFed sets mouseFed, then mouse onto "cat"
 * while mouseFed sets catFed and wins one second later. Any other trigger touched by the held item
 * hides that item and spawns wrongPrefab, whose destruction calls Res to put everything back.
 */
using DG.Tweening; 
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level117 : MonoBehaviour
{
	public TriggerEmitter cat, mouse, cekirge, leaf; // kedi, fare

	public bool catFed, mouseFed, cekirgeFed;

	/// <summary>
	/// Set on each item's drag start and cleared on drag end; the trigger handlers check them, so
	/// only the held item reacts to overlaps and resting items ignore them.
	/// </summary>
	bool catDragging, mouseDragging, cekirgeDragging, leafDragging;

	/// <summary>
	/// World positions captured in Start before any drag, and restored by Res.
	/// </summary>
	Vector2 catStartPos, mouseStartPos, cekirgeStartPos, leafStartPos;

	void Start()
	{
		catStartPos = cat.transform.position;
		mouseStartPos = mouse.transform.position;
		cekirgeStartPos = cekirge.transform.position;
		leafStartPos = leaf.transform.position;
		cat.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
		{
			catDragging = true;
			// Child 0 is hidden for the length of a drag and shown again when the drag ends.
			cat.transform.GetChild(0).gameObject.SetActive(false);
		});
		cat.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
		{
			catDragging = false;
			cat.transform.GetChild(0).gameObject.SetActive(true);
		});
		mouse.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
		{
			mouseDragging = true;
			mouse.transform.GetChild(0).gameObject.SetActive(false);
		});
		mouse.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
		{
			mouseDragging = false;
			mouse.transform.GetChild(0).gameObject.SetActive(true);
		});
		cekirge.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
		{
			cekirgeDragging = true;
			cekirge.transform.GetChild(0).gameObject.SetActive(false);
		});
		cekirge.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
		{
			cekirgeDragging = false;
			cekirge.transform.GetChild(0).gameObject.SetActive(true);
		});
		leaf.GetComponent<DraggableItem>().DragStartedEvent.AddListener(() =>
		{
			leafDragging = true;
			leaf.transform.GetChild(0).gameObject.SetActive(false);
		});
		leaf.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
		{
			leafDragging = false;
			leaf.transform.GetChild(0).gameObject.SetActive(true);
		});
		cat.OnTriggerEnter2d.AddListener(coll =>
		{
			// The cat has no successful drop: whatever it is dragged onto counts as wrong.
			if (catDragging)
			{
				cat.gameObject.SetActive(false);
				Instantiate(GameManager.instance.wrongPrefab, cat.transform.position, Quaternion.identity, transform).OnDestroyed(() => {
					Res();
				});
			}
		});
		mouse.OnTriggerEnter2d.AddListener(coll =>
		{
			if (mouseDragging)
			{
				mouse.gameObject.SetActive(false);
				if(coll.name=="cat" && mouseFed)
				{
					catFed = true;
					this.WaitAndDo(1, () => {
						Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
					});
					return;
				}
				Instantiate(GameManager.instance.wrongPrefab, mouse.transform.position, Quaternion.identity, transform).OnDestroyed(() => {
					Res();
				});
			}
		});
		cekirge.OnTriggerEnter2d.AddListener(coll =>
		{
			if (cekirgeDragging)
			{
				cekirge.gameObject.SetActive(false);
				if (coll.name == "mouse" && cekirgeFed)
				{
					mouseFed = true;
					return;
				}
				Instantiate(GameManager.instance.wrongPrefab, cekirge.transform.position, Quaternion.identity, transform).OnDestroyed(() => {
					Res();
				});
			}
		});
		leaf.OnTriggerEnter2d.AddListener(coll =>
		{
			if (leafDragging)
			{
				leaf.gameObject.SetActive(false);
				if (coll.name == "cekirge")
				{
					cekirgeFed = true;
					return;
				}
				Instantiate(GameManager.instance.wrongPrefab, leaf.transform.position, Quaternion.identity, transform).OnDestroyed(() => {
					Res();
				});
			}
		});
	}
	
	void Res() {
		// Each item's drag is ended through OnPointerUp before it is reactivated and moved back to
		// its recorded start.
		cat.GetComponent<DraggableItem>().OnPointerUp(null);
		cat.gameObject.SetActive(true); catFed = false; cat.transform.position = catStartPos;
		mouse.GetComponent<DraggableItem>().OnPointerUp(null);
		mouse.gameObject.SetActive(true); mouseFed = false; mouse.transform.position = mouseStartPos;
		cekirge.GetComponent<DraggableItem>().OnPointerUp(null);
		cekirge.gameObject.SetActive(true); cekirgeFed = false; cekirge.transform.position = cekirgeStartPos;
		// The leaf has no fed flag, so only its activity and position are reset.
		leaf.GetComponent<DraggableItem>().OnPointerUp(null);
		leaf.gameObject.SetActive(true); leaf.transform.position = leafStartPos;
	}
}
