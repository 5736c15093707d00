/*
 * Runs a puzzle where two draggable buttons control two eyelids. Each frame, a lid's height is set
 * to the negative of its button's anchored y. When both lids are under 20 units the level ends
 * once: the looping source stops, the wake-up clip plays, the effect and lids are hidden, and the
 * correct prefab spawns. Releasing a button before then snaps it back to its start and re-arms its
 * open sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level298 : MonoBehaviour
{
	public AudioClip wakeUpAudio;
	public AudioClip eyeOpenAudio;
	public AudioClip eyeCloseAudio;
	public GameObject sllePFX;
	public RectTransform eyeLidLeft;
	public RectTransform eyeBtnLeft;
	private Vector2 btnLPos;
	public RectTransform eyeLidR;
	public RectTransform eyeBtnR;
	private Vector2 btnRPos;

	/// <summary>
	/// Example: buttons at y -15 and -25 give heights 15 and 25, so this stays false until the
	/// second button rises above -20.
	/// </summary>
	bool isBothOpen => eyeLidLeft.sizeDelta.y < 20f && eyeLidR.sizeDelta.y < 20f;

	/// <summary>
	/// Makes the win sequence run once, whichever of the two release handlers or LateUpdate reaches
	/// it first.
	/// </summary>
	bool over;
	private void Start()
	{
		btnLPos = eyeBtnLeft.anchoredPosition;
		btnRPos = eyeBtnR.anchoredPosition;


		eyeBtnLeft.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
		{
			if (over) return;

			if (isBothOpen)
			{
				GetComponent<AudioSource>().Stop();
				wakeUpAudio.Play();
				sllePFX.SetActive(false);
				over = true;
				eyeLidLeft.gameObject.SetActive(false);
				eyeLidR.gameObject.SetActive(false);
				Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
			}
			else
			{
				// Height is minus y, so a release above -70 means the lid was under 70 and its
				// open sound had played.
				if (eyeBtnLeft.anchoredPosition.y > -70f)
					eyeCloseAudio.Play();
				eyeBtnLeft.anchoredPosition = btnLPos;
				audioPlayedL = false;
			}
		});
		eyeBtnR.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
		{
			if (over) return;

			if (isBothOpen)
			{
				GetComponent<AudioSource>().Stop();
				wakeUpAudio.Play();
				sllePFX.SetActive(false);
				over = true;
				eyeLidLeft.gameObject.SetActive(false);
				eyeLidR.gameObject.SetActive(false);
				this.WaitAndDo(1.5f, () => {
					Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
				});
			}
			else
			{
				if (eyeBtnR.anchoredPosition.y > -70f)
					eyeCloseAudio.Play();
				eyeBtnR.anchoredPosition = btnRPos;
				audioPlayedR = false;
			}
		});
	}

	private void LateUpdate()
	{
		if (over) return;

		eyeLidLeft.sizeDelta = new Vector2(eyeLidLeft.sizeDelta.x, -eyeBtnLeft.anchoredPosition.y);
		eyeLidR.sizeDelta = new Vector2(eyeLidR.sizeDelta.x, -eyeBtnR.anchoredPosition.y);

		// Each open sound plays once per opening; its flag is cleared only when a release snaps
		// that button back.
		if (!audioPlayedL && eyeLidLeft.sizeDelta.y < 70f)
		{
			eyeOpenAudio.Play();
			audioPlayedL = true;
		}
		if (!audioPlayedR && eyeLidR.sizeDelta.y < 70f)
		{
			eyeOpenAudio.Play();
			audioPlayedR = true;
		}
		if (isBothOpen)
		{
			GetComponent<AudioSource>().Stop();
			wakeUpAudio.Play();
			sllePFX.SetActive(false);
			over = true;
			eyeLidLeft.gameObject.SetActive(false);
			eyeLidR.gameObject.SetActive(false);
			Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
		}
	}

	bool audioPlayedL;
	bool audioPlayedR;
}
