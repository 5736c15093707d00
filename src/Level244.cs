/*
 * Microbes bob up and down in looping tweens, and the dragged napkin catches each Enemy-tagged
 * collider once, shrinking it and counting it. Touching the Player-tagged collider with exactly
 * six caught wins the level. Ending a drag before then restores every microbe's scale, tweens the
 * napkin back to its start and clears the count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class Level244 : MonoBehaviour
{
	public AudioClip ses;
	public Sprite napkinClean, napkinDirty;
	public TriggerEmitter napkinTE;
	public RectTransform[] microbes;
	public float resetDur = 0.5f;

	private Vector2[] microbesPoses;
	private float[] microbesSclaes;
	public int count;
	private Vector2 napkinPos = Vector2.zero;
	private List<GameObject> microbesCought = new List<GameObject>();
	private bool over;

    // Start is called before the first frame update
    void Start()
    {
		foreach (var microbe in microbes)
		{
			// The bob tween's id is the microbe's transform, while the shrink tween's id is its
			// GameObject, so the Kill by GameObject on drag end stops only the shrink and leaves
			// the bobbing running; the random delay of up to one second staggers the microbes.
			microbe.DOAnchorPosY(25, 1f).SetLoops(-1, LoopType.Yoyo).SetRelative(true).SetEase(Ease.InOutQuad).SetId(microbe.transform).SetDelay(UnityEngine.Random.value);
		}
		var napkinDI = napkinTE.GetComponent<DraggableItem>();

		microbesPoses = new Vector2[microbes.Length];
		microbesSclaes = new float[microbes.Length];
		for (int i = 0; i < microbes.Length; i++)
		{
			microbesPoses[i] = microbes[i].anchoredPosition;
		}

        for (int i = 0; i < microbes.Length; i++)
        {
			microbesSclaes[i] = microbes[i].localScale.x;
		}
		napkinPos = napkinTE.GetComponent<RectTransform>().anchoredPosition;

		napkinTE.GetComponent<DraggableItem>().DragEndedEvent.AddListener(() =>
		{
			if(over)
            {
				return;
            }
            for (int i = 0; i < microbes.Length; i++)
            {
                var micro = microbes[i];
                DOTween.Kill(micro.gameObject, false);
                micro.transform.DOScale(microbesSclaes[i], resetDur);
            }
			// Collider and dragging stay off until the napkin is back at napkinPos, so no triggers
			// are counted during the return tween.
			napkinDI.GetComponent<Collider2D>().enabled = false;
			napkinDI.enabled = false;
			napkinTE.GetComponent<RectTransform>().DOAnchorPos(napkinPos, resetDur).OnComplete(()=>
			{
				napkinDI.enabled = true;
				napkinDI.GetComponent<Collider2D>().enabled = true;
				napkinDI.GetComponent<Image>().sprite = napkinClean;
			});
			count = 0;
			microbesCought.Clear();
		});

		napkinTE.OnTriggerEnter2d.AddListener((coll) =>
		{
			if(over)
            {
				return;
            }
			// The caught list stops the same microbe from counting twice when it re-enters the
			// trigger.
			if(coll.CompareTag("Enemy") && !microbesCought.Contains(coll.gameObject))
            {
				microbesCought.Add(coll.gameObject);
				napkinDI.GetComponent<Image>().sprite = napkinDirty;
				count++;
				coll.transform.DOScale(0, 0.5f).SetId(coll.gameObject);
				ses.Play();
			}
			else if(coll.CompareTag("Player") && count == 6)
            {
				over = true;
				napkinTE.gameObject.SetActive(false);
				this.WaitAndDo(0.5f, () =>
				{
					Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
				});
            }
		});
    }
}
