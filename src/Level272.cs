/*
 * Two fans each count the colliders overlapping them: entering adds one and leaving subtracts one.
 * After every change `CheckWin` spins a fan whose count is zero and stops one whose count is
 * nonzero. Once both counts are zero, the level stops its audio, swaps the sad face for the happy
 * one and shows the win prefab.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level272 : MonoBehaviour 
{
	public AudioClip ses;
	public GameObject faceSad, faceHappy;

	public TriggerEmitter fan1;
	public TriggerEmitter fan2;
	public Transform fan1Turning;
	public Transform fan2Turning;

	public DraggableItem[] items;

	int fan1Touches;
	int fan2Touches;

	bool over;
	void Start () 
	{
		fan1.OnTriggerEnter2d.AddListener (coll => {
			fan1Touches++;
			CheckWin();
		});
		fan2.OnTriggerEnter2d.AddListener (coll => {
			fan2Touches++;
			CheckWin();
		});
		fan1.OnTriggerExit2d.AddListener (coll => {
			fan1Touches--;
			CheckWin();
		});
		fan2.OnTriggerExit2d.AddListener (coll => {
			fan2Touches--;
			CheckWin();
		});
	}
	void CheckWin()
	{
		if (over)
			return;
		
		// The `IsTweening` check by id keeps a second endless spin from starting while one is
		// already running.
		if(fan1Touches == 0 && !DOTween.IsTweening("fan1"))
		{
			// One full turn every 0.5 s, restarting forever at a linear ease, gives a constant
			// spin.
			fan1Turning.DORotate (new Vector3 (0, 0, 360), 0.5f, RotateMode.FastBeyond360)
				.SetLoops (-1, LoopType.Restart)
				.SetId("fan1")
				.SetEase (Ease.Linear);
		}
		else if(fan1Touches != 0)
		{
			DOTween.Kill ("fan1");
		}
		if(fan2Touches == 0 && !DOTween.IsTweening("fan2"))
		{
			fan2Turning.DORotate (new Vector3 (0, 0, 360), 0.5f, RotateMode.FastBeyond360)
				.SetLoops (-1, LoopType.Restart)
				.SetId("fan2")
				.SetEase (Ease.Linear);
		}
		else if(fan2Touches != 0)
		{
			DOTween.Kill ("fan2");
		}
		// Once `over` is set, the early return above leaves both fans in whatever spin state they
		// had at this point.
		if(fan1Touches == 0 && fan2Touches == 0)
		{
			over = true;
			GetComponent<AudioSource>().Stop();
			ses.Play ();
			this.WaitAndDo (0.5f, () => {
				faceSad.SetActive (false);
				faceHappy.SetActive (true);
				this.WaitAndDo (1f, () => {
					Instantiate(GameManager.instance.correctPrefab,transform)
						.WinOnDestroyed();
				});
			});
		}
	}
}
