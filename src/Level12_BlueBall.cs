/*
 * When a Player-tagged collider enters, spawns corr here under the same parent, destroys that
 * collider's object, locks dragging and shows the green sprite; corr's destruction passes the
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Level12_BlueBall : MonoBehaviour
{
	public AutoDestroySelf corr;
	public Sprite green;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Player"))
		{
			Instantiate(corr, transform.position, Quaternion.identity, transform.parent).OnDestroyed(() =>
			{
				GameManager.instance.LevelPassed();
			});

			GetComponent<DraggableItem>().enabled = false;
			Destroy(collision.gameObject);
			GetComponent<Image>().sprite = green;
		}
	}
}
