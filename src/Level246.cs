/*
 * Waits for two independent actions, pressing the window open and swiping the cloche away, and
 * plays the Animator state "anim" with the fly sound once both are done; whichever finishes last
 * starts it. PlayEatSound and Win are public so they can be invoked from outside this script.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class Level246 : MonoBehaviour
{
	public AudioClip clocheSound, openWindowSound, flySound, eatSound;
	public ButtonExtended window;
	public Sprite windowOpen;
	public SwipeableItem cloche;
	public Transform clocheEndPos;
	private bool isWindowOpen, isClocheOpen;

	// Start is called before the first frame update
	void Start()
	{
		window.onPress.AddListener(() =>
		{
			openWindowSound.Play();
			window.interactable = false;
			window.GetComponent<UnityEngine.UI.Image>().sprite = windowOpen;
			this.WaitAndDo(0.5f, () => 
			{
				// The flag is set only after the half-second delay, so a cloche that finishes
				// within that window leaves this callback to start the animation.
				isWindowOpen = true;
				if(isClocheOpen)
                {
					GetComponent<Animator>().Play("anim");
					flySound.Play();
                }
			});
		});

		cloche.onSwiped.AddListener(() =>
		{
			clocheSound.Play();
			cloche.transform.DOMove(clocheEndPos.position, 1f);
			cloche.enabled = false;
			cloche.transform.DORotate(new Vector3(0,0,-33),1f).OnComplete(()=> 
			{ 
				isClocheOpen = true; 
				if(isWindowOpen)
                {
					GetComponent<Animator>().Play("anim");
					flySound.Play();
				}
			});
		});
	}

	public void PlayEatSound() => eatSound.Play();

	public void Win() => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
}
