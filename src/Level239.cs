/*
 * Wires two trigger listeners. When the knife touches a Player-tagged collider, it reveals that
 * collider's first child and destroys it after a second, and half a second later shows the scared
 * chicken and the egg. When tava touches an Enemy-tagged collider, it swaps the egg for shell and
 * omelette and wins a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level239 : MonoBehaviour
{
	public AudioClip baloonExplodeSound, eggExposedSpund, eggBreakSound;
	public TriggerEmitter knife, tava;
	public Image chicken;
	public Sprite chickenScaredSprite;
	public GameObject egg, eggShell, omelette;

    // Start is called before the first frame update
    void Start()
    {
		knife.OnTriggerEnter2d.AddListener((coll) =>
		{
			if(coll.tag == "Player")
			{
				baloonExplodeSound.Play();
				coll.transform.GetChild(0).gameObject.SetActive(true);
				Destroy(coll.gameObject, 1f);
				this.WaitAndDo(0.5f, () => 
				{ 
					chicken.sprite = chickenScaredSprite;
					egg.SetActive(true);
					eggExposedSpund.Play();
				});
			}
		});

		tava.OnTriggerEnter2d.AddListener((coll) =>
		{
			if(coll.tag == "Enemy")
			{
				eggBreakSound.Play();
				egg.SetActive(false);
				eggShell.SetActive(true);
				omelette.SetActive(true);
				this.WaitAndDo(1f, () =>
				{
					Instantiate(GameManager.instance.correctPrefab, transform)
					.WinOnDestroyed();
				});
			}
		});
    }
}
