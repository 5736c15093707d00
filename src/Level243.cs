/*
 * Lets the player drag a cloud and press jump. If the cloud's anchored y lies strictly between
 * cloudExpectedRanges.x and cloudExpectedRanges.y, the cat follows two back-to-back Catmull-Rom
 * paths through winPosesT and the level is won. Otherwise it follows failPoses, and once the wrong
 * prefab is destroyed the cat position, the button and cloud dragging are restored.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level243 : MonoBehaviour
{
	public AudioClip failSound, jumpSound;
	public float jumpDur = 2f;
	public Transform cat;
	public Button btnJump;
	public RectTransform cloud;
	public Transform[] failPosesT, winPosesT;
	public Vector2 cloudExpectedRanges = Vector2.zero;

	private Vector3[] failPoses;
	private Vector2 catStartPos = Vector2.zero;

	void Start()
    {
		catStartPos = cat.GetComponent<RectTransform>().anchoredPosition;
		// Fail point world positions are captured once here, so later movement of those transforms
		// does not change the fail path.
		failPoses = new Vector3[failPosesT.Length];
		for (int i = 0; i < failPosesT.Length; i++)
		{
			failPoses[i] = failPosesT[i].position;
		}
		var cloudDI = cloud.GetComponent<DraggableItem>();
		btnJump.onClick.AddListener(() =>
		{
			btnJump.interactable = false;
			cloudDI.dragging = false;
			cloudDI.enabled = false;
			if (cloud.anchoredPosition.y > cloudExpectedRanges.x && cloud.anchoredPosition.y < cloudExpectedRanges.y)
			{
				jumpSound.Play();
				var path = new Vector3[2];
				for (int i = 0; i < 2; i++)
				{
					path[i] = winPosesT[i].position;
				}
				// Each half lasts jumpDur / 2, e.g. 1 second with the default 2, so the whole win
				// jump matches the fail jump's length; winPosesT needs at least four entries.
				cat.DOPath(path, jumpDur / 2f, PathType.CatmullRom, PathMode.Sidescroller2D).SetEase(Ease.Linear).OnComplete(() =>
				{
					var nPath = new Vector3[2];
					for (int i = 0; i < 2; i++)
					{
						nPath[i] = winPosesT[i + 2].position;
					}
					cat.DOPath(nPath, jumpDur / 2f, PathType.CatmullRom, PathMode.Sidescroller2D).SetEase(Ease.Linear).OnComplete(() =>
					{
						Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
					});
				});
			}
			else
			{
				failSound.Play();
				cat.DOPath(failPoses, jumpDur, PathType.CatmullRom, PathMode.Sidescroller2D).OnComplete(()=> 
				{ 
					Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() => 
					{
						cat.GetComponent<RectTransform>().anchoredPosition = catStartPos;
						btnJump.interactable = true;
						cloudDI.enabled = true;
					});
				});
			}
		});
    }
}
