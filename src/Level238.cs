/*
 * Loops two cars horizontally until the draggable path piece is dropped within 30 units of
 * pathPos; Update then snaps it into place and disables it, and Success halts the car tweens,
 * parks the cars, moves the man and spawns the correct prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class Level238 : MonoBehaviour
{
	public AudioClip ses;
	public Transform car1;
	public Transform car2;
	public DraggableItem path;
	public Transform pathPos;
	public Transform man;
	public Transform manNextPos;
	public Transform car1Pos, car2Pos;

	private void Start()
    {
		// Both tweens share the id "seq", so Success can kill them together with one call.
		car1.DOMoveX(-500, 1.3f).SetLoops(-1).SetId("seq");
		car2.DOMoveX(1250, 1.2f).SetLoops(-1).SetId("seq");
	}

	private void Update()
    {
		if(path.enabled && Vector2.Distance(path.transform.position, pathPos.position) <= 30f)
        {
			path.transform.position = pathPos.position;
			path.enabled = false;
			AudioManager.PlaySnap();
			GetComponent<AudioSource>().Stop();
            Success();
        }
    }

    private void Success()
    {
		DOTween.Kill("seq", false);
		car1.position = car1Pos.position;
		car2.position = car2Pos.position;
        man.DOMove(manNextPos.position, 3f);
		this.WaitAndDo(0.25f, ()=> { ses.Play(); });
		this.WaitAndDo(3.5f, ()=>
		{
			Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
		});
    }
}
