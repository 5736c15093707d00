/*
 * Runs a feeding puzzle. An item dropped on its matching target, named as the item plus " (1)", is
 * hidden, reveals the target's image and adds one to count. An item dropped on the face tweens
 * back to its start with dragging and triggers disabled until the tween ends, while the face
 * shakes and a refusal sound plays. Dropping the tray on the face wins only when count is 7: the
 * face turns happy and bobs, then the tray shrinks and flies to the mouth before the correct
 * prefab spawns. Otherwise the tray is sent back like a wrong item.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level300 : MonoBehaviour
{
	public AudioClip noAudio;
	public AudioClip yesAudio;
	public AnimationCurve curve;
	public float faceSpeed = 0.25f;
	public RectTransform[] items;
	public RectTransform tray;
	public int count;
	public Image face;
	public Sprite faceHappy;
	public Transform mouthPlace;

	/// <summary>
	/// Starting anchored positions keyed by transform, used to send items and the tray back after a
	/// rejected drop.
	/// </summary>
	private System.Collections.Generic.Dictionary<RectTransform, Vector2> poses = new System.Collections.Generic.Dictionary<RectTransform, Vector2>();

	void Start()
	{
		foreach (var item in items)
		{
			poses.Add(item, item.anchoredPosition);

			item.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) => {

				if (coll.name == item.name + " (1)")
				{
					item.gameObject.SetActive(false);
					AudioManager.PlaySnap();
					coll.GetComponent<Image>().enabled = true;
					count++;
				}
				else if (coll.name == "face")
				{
					item.GetComponent<DraggableItem>().Disable();
					item.GetComponent<TriggerEmitter>().enabled = false;
					item.DOAnchorPos(poses[item], 1f).OnComplete(() => {

						item.GetComponent<DraggableItem>().Enable();
						item.GetComponent<TriggerEmitter>().enabled = true;
					});
					// Completing the previous face tween first returns the face to its end state
					// before the new shake, and SetId(face) lets the next Kill find this one.
					DOTween.Kill(face, true);
					face.rectTransform.DOAnchorPosX(15f, faceSpeed).SetEase(curve).SetId(face).SetLoops(2, LoopType.Restart);
					noAudio.Play();
				}
			});
		}

		poses.Add(tray, tray.anchoredPosition);
		tray.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) =>
		{
			if (coll.name == "face")
			{
				if(count == 7)
				{
					tray.GetComponent<DraggableItem>().Disable();
					tray.GetComponent<TriggerEmitter>().enabled = false;

					DOTween.Kill(face, true);
					face.sprite = faceHappy;

					yesAudio.Play(0.95f);
					face.rectTransform.DOAnchorPosY(215f, faceSpeed * 2f).SetEase(curve).SetId(face).SetLoops(2, LoopType.Restart).OnComplete(() => {
						tray.transform.DOScale(0, 1f);
						tray.transform.DOMove(mouthPlace.position, 1f).OnComplete(() => {
							Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
						});
					});
				}
				else
				{
					tray.GetComponent<DraggableItem>().Disable();
					tray.GetComponent<TriggerEmitter>().enabled = false;
					tray.DOAnchorPos(poses[tray], 1f).OnComplete(() => {
						tray.GetComponent<DraggableItem>().Enable();
						tray.GetComponent<TriggerEmitter>().enabled = true;
					});

					DOTween.Kill(face, true);
					noAudio.Play();
					face.rectTransform.DOAnchorPosX(15f, faceSpeed).SetEase(curve).SetId(face).SetLoops(2, LoopType.Restart);
				}
			}
		});
	}
}
