/*
 * A level in which two pages are swiped away while a hand can be rotated by pressing and dragging
 * it. Press and release events on `yelkovan` toggle `pressing` and start or stop a sound, and
 * `Update` aims the hand at the pointer while it is held. Each swiped page is hidden and plays a
 * ripped-page effect. The second swipe shows the happy character and, one second later, the win
 * prefab.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level273 : MonoBehaviour 
{
	public AudioClip ses2;
	public Transform canvas;
	public SwipeableItem[] pages;
	public Image pageRipped;
	public GameObject guySad, guyHappy;

	public AudioSource ses;

	public Transform yelkovan;
	Camera cam;

	bool over;
	bool pressing;
	int count;
	void Awake()
	{
		cam = Camera.main;
		yelkovan.GetComponent<ButtonExtended> ().onPress.AddListener (() => {
			pressing = true;
			ses.Play ();
		});
		yelkovan.GetComponent<ButtonExtended> ().onRelease.AddListener (() => {
			pressing = false;
			ses.Stop ();
		});
	}
	void Start () 
	{
		foreach (var page in pages) 
		{
			page.onSwiped.AddListener (() => {
				count++;
				page.gameObject.SetActive(false);

				// `From()` runs these tweens backwards: the ripped image starts opaque white at
				// the swiped page's position and animates back to its own colour and place.
				pageRipped.DOColor (new Color (1, 1, 1, 1), 1).From ();
				pageRipped.transform.DOMove (page.transform.position, 1).From ();
				ses2.Play ();

				if (count == 2) {
					this.WaitAndDo (1f, () => {
						Instantiate (GameManager.instance.correctPrefab, transform).WinOnDestroyed ();
					});
					guySad.SetActive (false);
					guyHappy.SetActive (true);
				}
			});
		}
	}
	void Update () 
	{
		if (!pressing)
			return;

		// Setting `right` rotates the hand so its local X axis points from its pivot toward the
		// pointer's world position.
		yelkovan.right = (Vector2)cam.ScreenToWorldPoint (Input.mousePosition) - (Vector2)yelkovan.position;
	}
}
