/*
 * Guys within radius of the dragged fire stop shaking, and the others shake, with distance
 * measured between anchored positions. Update plays "idle" or "shake" only when a guy's state
 * changes, and it times how long no one has been shaking. After timerMax seconds of that, dragging
 * is locked and the level is won. OnDrawGizmos shows each guy as green inside the radius and red
 * outside, and draws the fire's range.
 */
using System.Linq;
using UnityEngine;
public class Level211_fire : MonoBehaviour
{
    public float radius = 3;
    private float timerMax = 2;
    public RectTransform canvas;
    public RectTransform[] guys;
    private bool[] guysShaking;
    private RectTransform rt;
    private float timer;
    private bool over;
    // Start is called before the first frame update
    void Start()
    {
        rt = GetComponent<RectTransform>();
        // This matches the four animations started below: guy 0 begins idle and the other three
        // begin shaking.
        guysShaking = new[] { false, true, true, true };
        guys[0].GetComponent<Animator>().Play("idle");
        guys[1].GetComponent<Animator>().Play("shake");
        guys[2].GetComponent<Animator>().Play("shake");
        guys[3].GetComponent<Animator>().Play("shake");
    }

    private void Update()
    {
        if (over)
        {
            return;
        }
        for (int i = 0; i < guys.Length; i++)
        {
            var guy = guys[i];
            // Measured in anchored units, the same units as radius, so a radius of 3 means 3 units
            // on the canvas.
            float dist =(rt.anchoredPosition - guy.anchoredPosition).magnitude;
            if (dist <= radius && guysShaking[i] == true)
            {
                guysShaking[i] = false;
                guys[i].GetComponent<Animator>().Play("idle");
            }
            else if (dist > radius && guysShaking[i] == false)
            {
                guysShaking[i] = true;
                guys[i].GetComponent<Animator>().Play("shake");
            }
        }

        // Any guy who is still shaking resets the timer, so timerMax seconds (2) must pass with no
        // one shaking.
        if (guysShaking.All(v => !v))//if none shaking increase timer else reset
        {
            timer+= Time.deltaTime;
        }
        else
        {
            timer = 0;
        }

        if (timer >= timerMax)
        {
            GetComponent<DraggableItem>().enabled = false;
            // Setting over makes Update return early from now on, so only one success marker is
            // ever created.
            over = true;
            Instantiate(GameManager.instance.correctPrefab, transform.parent).WinOnDestroyed();
        }
    }

    private void OnDrawGizmos()
    {


        foreach (RectTransform guy in guys)
        {
            Gizmos.color = (GetComponent<RectTransform>().anchoredPosition - guy.anchoredPosition).magnitude <= radius
                ? Color.green
                : Color.red;
            Gizmos.DrawWireSphere(guy.transform.position, 10);
        }

        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(transform.position, radius/canvas.transform.localScale.x);
    }
}
