using UnityEngine;
using TMPro;

public class Level123 : MonoBehaviour
{
	public TextMeshProUGUI t;
	public ButtonExtended fitilBtn, kafaBtn;
	public GameObject top1, top2, top3;
	public AudioClip topSound;

	/// <summary>
	/// Starts at 3 so the first kafaBtn press wraps to 1.
	/// </summary>
	int curState = 3;

	string top1HitText = "15 + 15 x 15 = 45";
	string top2HitText = "15 x 15 + 15 = 45";
	string bothHitText = "15 + 15 + 15 = 45";

	bool		isTop1Hit, isTop2Hit;

	void Start()
	{
		Animator anim = GetComponent<Animator>();
		anim.enabled = false;
		// Cycles 1, 2, 3, then back to 1, showing only the matching top.
		kafaBtn.onPress.AddListener(() =>
		{
			if (curState == 3)
				curState = 1;
			else
				curState++;
			if (curState == 1)
			{
				top1.SetActive(true);
				top2.SetActive(false);
				top3.SetActive(false);
			}
			if (curState == 2)
			{
				top1.SetActive(false);
				top2.SetActive(true);
				top3.SetActive(false);
			}
			if (curState == 3)
			{
				top1.SetActive(false);
				top2.SetActive(false);
				top3.SetActive(true);
			}
		});
		fitilBtn.onPress.AddListener(() =>
		{
			anim.enabled = true;
			// The fuse is locked for the 1.5s animation, then unlocked unless both tops are hit,
			// and the animator returned to idle and turned off.
			fitilBtn.enabled = false;    
			AudioManager.instance.Play(topSound);
			if (curState == 1)
				anim.Play("top1");
			if (curState == 2)
				anim.Play("top2");
			if (curState == 3)
				anim.Play("top3");
			this.WaitAndDo(1.5f, () => {
				fitilBtn.enabled = !(isTop1Hit && isTop2Hit);
				anim.Play("idle");
				anim.enabled = false;
			});
		});
	}

	/// <summary>
	/// Likely called from the animation. Hitting both tops in either order gives bothHitText and
	/// wins; one hit alone shows top1HitText or top2HitText.
	/// </summary>
	public void Top1Hit()
    {
		if(isTop2Hit)
        {
			t.text = bothHitText;
			this.WaitAndDo(1, () => {
				Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
			});
		}
		else
        {
			t.text = top1HitText;
        }
		isTop1Hit = true;
	}

	public void Top2Hit()
    {
		if (isTop1Hit)
		{
			// The fuse stays locked: the timer in the fuse handler leaves it locked once both
			// tops are hit.
			fitilBtn.enabled = false;
			t.text = bothHitText;
			this.WaitAndDo(1, () => {
				Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
			});
		}
		else
		{
			t.text = top2HitText;
		}
		isTop2Hit = true;
	}
}
