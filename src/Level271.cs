/*
 * An ordering puzzle: four items must be dragged onto a "Player"-tagged collider in index order 0
 * to 3. Each item's trigger listener compares its index with `count`, the number already placed. A
 * wrong item disables all dragging and shows the wrong prefab, whose destruction calls `Res` to
 * restore everything. The fourth correct item plays the happy sound and swaps the kid sprite after
 * 0.5 s, then after a further second shows the win prefab.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG;

public class Level271 : MonoBehaviour
{
	public AudioClip happySound;
	public Image kid;
	public Sprite kidHappySprite;

	public TriggerEmitter[] items;
	public Transform[] endPoses;

	Vector2[] startPoses;
	int count;
	void Start()
	{
		startPoses = new Vector2[items.Length];
		for (int i = 0; i < items.Length; i++) {
			startPoses [i] = items [i].GetComponent<RectTransform> ().anchoredPosition;

			// A per-iteration copy is captured, because lambdas that capture `i` would all share
			// the loop variable.
			int curInd = i;
			TriggerEmitter item = items [i];
			item.GetComponent<DraggableItem> ().DragStartedEvent.AddListener (() => {
				// Moving the dragged item to the end of its siblings makes it draw above the
				// others.
				item.transform.SetAsLastSibling ();
			});
			item.OnTriggerEnter2d.AddListener (coll => {
				if (!coll.CompareTag ("Player"))
					return;

				// For example, with count 1 only item 1 is accepted; item 2 fails, and so does any
				// item with index above 3.
				if (curInd > 3 || count != curInd) {
					foreach (var n in items)
						n.GetComponent<DraggableItem> ().enabled = false;
					
					Instantiate (GameManager.instance.wrongPrefab, transform).OnDestroyed (Res);
					return;
				}
				item.GetComponent<DraggableItem> ().enabled = false;
				item.transform.position = endPoses [curInd].position;
				AudioManager.PlaySnap ();

				count++;
				if (count == 4) {
					foreach (var n in items)
						n.GetComponent<DraggableItem> ().enabled = false;

					this.WaitAndDo (0.5f, () => {
						happySound.Play ();
						kid.sprite = kidHappySprite;

						this.WaitAndDo (1f, () => {
							Instantiate (GameManager.instance.correctPrefab, transform).WinOnDestroyed ();
						});
					});
				}
			});
			
		}
	}
	void Res()
	{
		count = 0;
		for (int i = 0; i < items.Length; i++) {
			// Dragging is cleared before the items are re-enabled and moved back to the positions
			// saved in `Start`.
			items [i].GetComponent<DraggableItem> ().dragging = false;
			items [i].GetComponent<DraggableItem> ().enabled = true;
			items [i].GetComponent<RectTransform> ().anchoredPosition = startPoses [i];
		}
	}
}
