/*
 * Moves a fare between three positions while valve buttons toggle the kapak object at each
 * position. A pressed fare is hidden and, half a second later, the fare at the first inactive
 * kapak is shown, checked in cyclic order starting after the pressed one. When all three kapak
 * objects are active, nothing reappears and the level is won one second later.
 */
using UnityEngine;

public class Level120 : MonoBehaviour
{
	public ButtonExtended fare1, fare2, fare3, vana1, vana2, vana3;
	public GameObject kapak1, kapak2, kapak3;
	public AudioClip valveAudio, fareIn, fareOut;
	void Start()
	{
		vana1.onPress.AddListener(() =>
		{
			// A valve only toggles its kapak while the matching fare is hidden, which includes the
			// half-second wait after that fare is pressed.
			if (!fare1.gameObject.activeSelf)
            {
				kapak1.SetActive(!kapak1.activeSelf);
				AudioManager.instance.Play(valveAudio);
            }
		});
		vana2.onPress.AddListener(() =>
		{
			if (!fare2.gameObject.activeSelf)
			{
				kapak2.SetActive(!kapak2.activeSelf);
				AudioManager.instance.Play(valveAudio);
			}
		});
		vana3.onPress.AddListener(() =>
		{
			if (!fare3.gameObject.activeSelf)
			{
				kapak3.SetActive(!kapak3.activeSelf);
				AudioManager.instance.Play(valveAudio);
			}
		});
		fare1.onPress.AddListener(() =>
		{
			fare1.gameObject.SetActive(false);
			AudioManager.instance.Play(fareIn);
			this.WaitAndDo(0.5f, () => {
				// For fare1 the order is 2, 3, then 1 itself; for example, with kapak2 active and
				// kapak3 inactive, fare3 is shown.
				if (!kapak2.activeSelf)
				{
					fare2.gameObject.SetActive(true);
					AudioManager.instance.Play(fareOut);
				}
				else if (!kapak3.activeSelf)
				{
					fare3.gameObject.SetActive(true);
					AudioManager.instance.Play(fareOut);
				}
				else if (!kapak1.activeSelf)
				{
					fare1.gameObject.SetActive(true);
					AudioManager.instance.Play(fareOut);
				}
				else
				{
					this.WaitAndDo(1, () => {
						Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
					});
				}
			});
		});
		fare2.onPress.AddListener(() =>
		{
			fare2.gameObject.SetActive(false);
			AudioManager.instance.Play(fareIn);
			this.WaitAndDo(0.5f, () => {
				// fare2 checks 3, 1, 2 and fare3 checks 1, 2, 3, so each press tries the next
				// position first and comes back to its own position last.
				if (!kapak3.activeSelf)
				{
					fare3.gameObject.SetActive(true);
					AudioManager.instance.Play(fareOut);
				}
				else if (!kapak1.activeSelf)
				{
					fare1.gameObject.SetActive(true);
					AudioManager.instance.Play(fareOut);
				}
				else if (!kapak2.activeSelf)
				{
					fare2.gameObject.SetActive(true);
					AudioManager.instance.Play(fareOut);
				}
				else
				{
					this.WaitAndDo(1, () => {
						Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
					});
				}
			});
		});
		fare3.onPress.AddListener(() =>
		{
			AudioManager.instance.Play(fareIn);
			fare3.gameObject.SetActive(false);
			this.WaitAndDo(0.5f, () => {
				if (!kapak1.activeSelf)
				{
					fare1.gameObject.SetActive(true);
					AudioManager.instance.Play(fareOut);
				}
				else if (!kapak2.activeSelf)
				{
					fare2.gameObject.SetActive(true);
					AudioManager.instance.Play(fareOut);
				}
				else if (!kapak3.activeSelf)
				{
					fare3.gameObject.SetActive(true);
					AudioManager.instance.Play(fareOut);
				}
				else
				{
					this.WaitAndDo(1, () => {
						Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
					});
				}
			});
		});
	}
}
