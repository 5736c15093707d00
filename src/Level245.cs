/*
 * Wins when the key's trigger fires on any collider, disabling key dragging first. Update keeps
 * the house collider enabled only while the house's x scale is at least 0.85, toggling it off
 * below that.
 */
using UnityEngine;
using UnityEngine.Events;

public class Level245 : MonoBehaviour
{
	public AudioClip ses;
	public TriggerEmitter key;
	public BoxCollider2D house;

    // Start is called before the first frame update
    void Start()
    {
		key.OnTriggerEnter2d.AddListener((coll) =>
		{
			ses.Play();
			key.GetComponent<DraggableItem>().enabled = false;
			this.WaitAndDo(1, () => 
			{  
				Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
			});
		});
    }

	private void Update()
	{
		if (house.transform.localScale.x < 0.85f && house.enabled)
		{
			house.enabled = false;
		}
		else if(house.transform.localScale.x >= 0.85f && !house.enabled)
        {
			house.enabled = true;
        }
	}
}
