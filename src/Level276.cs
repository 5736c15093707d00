/*
 * A timing level: a kid walks through `kidPoses` 0 to 3 while the player moves the `red2`
 * platform, which `red1` mirrors each frame. Two triggers along the path check the platform height
 * while the kid overlaps them. If the height is wrong, the kid falls, the wrong prefab appears and
 * `Go` restarts the walk. Finishing the walk wins. Every kid tween and the sequence share the id
 * "kid", so a single `Kill` stops the whole walk.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level276 : MonoBehaviour 
{
	public AudioClip fallSound;
	public Transform kid;
	public Transform[] kidPoses;
	public RectTransform red2, red1;
	public float platformPosMin = 5, platformPosMax = 60;
	public TriggerEmitter[] triggers;

	void Start () {
		for (int i = 0; i < triggers.Length; i++) {
			int curInd = i;
			TriggerEmitter trig = triggers [i];
			trig.OnTriggerStay2d.AddListener (coll => {
				// With the defaults, trigger 0 needs the platform Y at 60 or more and trigger 1
				// needs it at 5 or less, so a platform held at 30 fails at both.
				if((curInd == 0 && red2.anchoredPosition.y < platformPosMax) || (curInd == 1 && red2.anchoredPosition.y > platformPosMin)) {
					// Disabling the collider stops the stay callback from firing again every
					// physics step during the fall.
					kid.GetComponent<Collider2D>().enabled = false;
					DOTween.Kill("kid");
					// The kid takes the trigger's sibling index, so it draws at that element's
					// depth while falling.
					kid.SetSiblingIndex(trig.transform.GetSiblingIndex());
					// The kid drops toward Y -5000 at 400 units per second.
					kid.GetComponent<RectTransform>().DOAnchorPosY(-5000,400).SetSpeedBased().SetEase(Ease.Linear).SetId("kid");
					GetComponent<AudioSource>().Stop();
					fallSound.Play();
					this.WaitAndDo(1, () => {
						Instantiate(GameManager.instance.wrongPrefab,transform);
						this.WaitAndDo(0.5f, () => Go());
					});
				}
			});
		}
		Go ();
	}
	void Res()
	{
		kid.GetComponent<Collider2D> ().enabled = true;
		DOTween.Kill ("kid");
		kid.position = kidPoses [0].position;
		// The scale is reset to a positive 1.5 because each walk flips the X sign twice.
		kid.localScale = new Vector3 (1.5f, 1.5f);
		kid.SetAsLastSibling ();
	}
	void Go()
	{
		Res ();
		GetComponent<AudioSource>().Play();

		Sequence seq = DOTween.Sequence ();
		seq.Append (kid.DOMove (kidPoses [1].position, 1).SetId("kid").SetEase(Ease.Linear));
		// `OnStart` flips the kid horizontally just as the second and third legs begin.
		seq.Append (kid.DOMove (kidPoses [2].position, 1).OnStart (() => {
			kid.localScale = new Vector3 (-kid.localScale.x, kid.localScale.y);
		}).SetId("kid").SetEase(Ease.Linear));
		seq.Append (kid.DOMove (kidPoses [3].position, 1).OnStart (() => {
			kid.localScale = new Vector3 (-kid.localScale.x, kid.localScale.y);
		}).SetId("kid").SetEase(Ease.Linear));
		seq.SetId("kid");
		seq.OnComplete (() => {
			GetComponent<AudioSource>().Stop();
			Instantiate(GameManager.instance.correctPrefab,transform)
				.WinOnDestroyed();
		});
	}
	void LateUpdate()
	{
		// This runs in `LateUpdate`, so `red1` picks up `red2`'s position after this frame's
		// `Update` calls.
		red1.anchoredPosition = red2.anchoredPosition;
	}
}
