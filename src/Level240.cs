/*
 * Each frame, until success is set, checks whether the dragged balloon is within 100 units of the
 * baby. The first time it is, Success stops the audio, swaps the baby sprite, hides the cry
 * effect, locks the balloon at balloonPos and schedules the win prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Level240 : MonoBehaviour
{
	public AudioClip smileSound;
	public GameObject cryFX;
	public DraggableItem balloon;
	public Transform balloonPos;
	public Image baby;
	public Sprite babyHappySprite;

	private bool success;

    // Update is called once per frame
    void Update()
    {
		if (!success && Vector2.Distance(balloon.transform.position, baby.transform.position) < 100f)
		{
			Success();
		}
    }

    private void Success()
    {
		GetComponent<AudioSource>().Stop();
		AudioManager.PlaySnap();
		smileSound.Play(0.2f);
		success = true;
		baby.sprite = babyHappySprite;
		cryFX.SetActive(false);
		balloon.enabled = false;
		balloon.transform.position = balloonPos.position;
		this.WaitAndDo(1f, () => { Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed(); });
    }
}
