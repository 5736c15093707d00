/*
 * Runs a drag puzzle of two papers, two rocks and scissors, matched by GameObject name. An object
 * named "scissors" entering a paper hides that paper, one named "paper" entering a rock hides the
 * rock, and one named "rock" entering the scissors hides them and, after half a second, spawns
 * wrongPrefab whose destruction calls Res. The level is won once every paper and rock is hidden
 * while the scissors remain active.
 */
using DG.Tweening; 
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Level122 : MonoBehaviour
{
	public Sprite clothSprite;
	public TriggerEmitter paper1, paper2, rock1, rock2, scissors;
	public AudioClip scissorsAudio, paperAudio, rockAudio;

	AudioSource _as;

	Vector2 paper1StartPos, paper2StartPos, rock1StartPos, rock2StartPos, scissorsStartPos;

	void Start()
	{
		// For the CNS and CNT languages both papers show clothSprite at its native size instead.
		if (Strings.curLang == Strings.Language.CNS || Strings.curLang == Strings.Language.CNT)
        {
			Image paper1Image = paper1.GetComponent<Image>();
			Image paper2Image = paper2.GetComponent<Image>();
			paper1Image.sprite = paper2Image.sprite = clothSprite;
			paper1Image.SetNativeSize();
			paper2Image.SetNativeSize();
		}

		// One AudioSource is shared, so each new clip replaces whatever was playing.
		_as = GetComponent<AudioSource>();
		paper1StartPos = paper1.transform.position;
		paper2StartPos = paper2.transform.position;
		rock1StartPos = rock1.transform.position;
		rock2StartPos = rock2.transform.position;
		scissorsStartPos = scissors.transform.position;
		paper1.OnTriggerEnter2d.AddListener(coll =>
		{
			if (coll.name == "scissors")
			{
				paper1.gameObject.SetActive(false);
				_as.clip = paperAudio;
				_as.Play();
				// The win check runs only when a paper is hidden, so both rocks must already be
				// gone before the last paper is cut; removing a rock afterwards does not run it.
				if (!paper1.gameObject.activeSelf && !paper2.gameObject.activeSelf && !rock1.gameObject.activeSelf && !rock2.gameObject.activeSelf && scissors.gameObject.activeSelf)
				{
					this.WaitAndDo(1, () => {
						Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
					});
				}
			}
		});
		paper2.OnTriggerEnter2d.AddListener(coll =>
		{
			if (coll.name == "scissors")
			{
				paper2.gameObject.SetActive(false);
				_as.clip = paperAudio;
				_as.Play();
				if (!paper1.gameObject.activeSelf && !paper2.gameObject.activeSelf && !rock1.gameObject.activeSelf && !rock2.gameObject.activeSelf && scissors.gameObject.activeSelf)
				{
					this.WaitAndDo(1, () => {
						Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
					});
				}
			}
		});
		rock1.OnTriggerEnter2d.AddListener(coll =>
		{
			if (coll.name == "paper")
			{
				_as.clip = rockAudio;
				_as.Play();
				rock1.gameObject.SetActive(false);
			}
		});
		rock2.OnTriggerEnter2d.AddListener(coll =>
		{
			if (coll.name == "paper")
			{
				_as.clip = rockAudio;
				_as.Play();
				rock2.gameObject.SetActive(false);
			}
		});
		scissors.OnTriggerEnter2d.AddListener(coll =>
		{
			if (coll.name == "rock")
			{
				_as.clip = scissorsAudio;
				_as.Play();
				scissors.gameObject.SetActive(false);
				this.WaitAndDo(0.5f, () => {
					Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() => {
						Res();
					});
				});
			}
		});
	}

	/// <summary>
	/// No separate progress flags exist: the active state of each object is the puzzle state, so
	/// reactivating everything and restoring start positions is a full reset.
	/// </summary>
	void Res()
    {
		paper1.GetComponent<DraggableItem>().OnPointerUp(null);
		paper2.GetComponent<DraggableItem>().OnPointerUp(null);
		rock1.GetComponent<DraggableItem>().OnPointerUp(null);
		rock2.GetComponent<DraggableItem>().OnPointerUp(null);
		scissors.GetComponent<DraggableItem>().OnPointerUp(null);
		paper1.gameObject.SetActive(true);
		paper2.gameObject.SetActive(true);
		rock1.gameObject.SetActive(true);
		rock2.gameObject.SetActive(true);
		scissors.gameObject.SetActive(true);
		paper1.transform.position = paper1StartPos;
		paper2.transform.position = paper2StartPos;
		rock1.transform.position = rock1StartPos;
		rock2.transform.position = rock2StartPos;
		scissors.transform.position = scissorsStartPos;
	}
}
