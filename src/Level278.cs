/*
 * Waits for `GameManager.orientation` to report LandscapeLeft. It then stops the ambient audio,
 * plays a sound, drives every car off to the right and shows the win prefab after 3 seconds.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level278 : MonoBehaviour 
{
	public AudioClip ses;
	public float speed = 300;
	public float delay = 0.1f;
	public RectTransform[] cars;
	bool over;
	void Update () 
	{
		if (over)
			return;
		
		if(GameManager.orientation == DeviceOrientation.LandscapeLeft)
		{
			over = true;
			GetComponent<AudioSource>().Stop();
			ses.Play ();
			for (int i = 0; i < cars.Length; i++) 
			{
				// Cars move at `speed` units per second, each starting later by its index times
				// `delay`; with the defaults, car 2 starts after 0.2 s.
				cars [i].DOAnchorPosX (5000, speed).SetSpeedBased ().SetEase (Ease.Linear).SetDelay (i * delay);
			}
			this.WaitAndDo (3f, () => {
				Instantiate(GameManager.instance.correctPrefab,transform)
					.WinOnDestroyed();
			});
		}
	}
}
