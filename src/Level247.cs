using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Linq;

public class Level247 : MonoBehaviour
{
	public TriggerEmitter[] bowls;
	private List<HashSet<GameObject>> bowlContents = new List<HashSet<GameObject>>();
	private Coroutine lastCheckWinCoroutine;

	// Start is called before the first frame update
	void Start()
    {
		// Gravity is set globally for Physics2D, so the change stays in place after this level.
		Physics2D.gravity = Vector2.down * 9.81f;
		print(Physics2D.gravity);
		for (int i = 0; i < bowls.Length; i++)
		{
			bowlContents.Add(new HashSet<GameObject>());
			var curInd = i;
			// Each handler keeps its own bowl index in a copy made for that pass of the loop.
			bowls[curInd].OnTriggerEnter2d.AddListener((coll) =>
			{
				bowlContents[curInd].Add(coll.gameObject);
				CheckWin();
			});
			bowls[curInd].OnTriggerExit2d.AddListener((coll) =>
			{
				if(bowlContents[curInd].Contains(coll.gameObject))
                {
					bowlContents[curInd].Remove(coll.gameObject);
				}
				CheckWin();
			});
		}
    }

	/// <summary>
	/// Every entry or exit restarts a one-second timer, so the check runs only after the contents
	/// have settled.
	/// </summary>
	private void CheckWin()
    {
		if(lastCheckWinCoroutine != null)
        {
			StopCoroutine(lastCheckWinCoroutine);
		}
		lastCheckWinCoroutine = this.WaitAndDo(1, () =>
		{
			foreach (var bowlContent in bowlContents)
			{
				// Every bowl must hold exactly three objects that share one name. An empty list of
				// bowls wins at once.
				if(bowlContent.Count != 3 || !bowlContent.All(v=>v.name == bowlContent.ElementAt(0).name))
                {
					return;
                }
			}
			Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
		});
	}
}
