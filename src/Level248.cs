/*
 * Marks each pressed button with a correct prefab whose afterSeconds is set to 1000000 and blocks
 * further presses on it, then wins once the count reaches the number of buttons. Separately, the
 * nut's trigger hides the nut and shows the squirrel.
 */
using UnityEngine;

public class Level248 : MonoBehaviour
{
	public ButtonExtended[] btns;
	public TriggerEmitter nut;
	public GameObject squirrel;
	private int count;

    // Start is called before the first frame update
    void Start()
    {
		nut.OnTriggerEnter2d.AddListener(coll => { nut.gameObject.SetActive(false); squirrel.SetActive(true); });
		foreach (var btn in btns)
		{
			btn.onPress.AddListener(() => 
			{ 
				btn.interactable = false;
				btn.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
				var e = Instantiate(GameManager.instance.correctPrefab, btn.transform);
				e.afterSeconds = 1000000;
				e.transform.localScale = Vector3.one;
				count++;
				if (count == btns.Length)
				{
					Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
				}
            });
		}
	}
}
