/*
 * Two turrets each cycle through three aim points, and firing succeeds only when both aim at the
 * middle row. A turret press moves its index in curAngles forward modulo 3 and turns the turret
 * toward the matching point in stuff. Fire spawns one projectile at each turret's first child. On
 * success both fly to midPoint and explode, and then the success marker appears. Otherwise each
 * projectile flies to its aimed point, and when the failure marker is destroyed it removes them
 * and turns firing back on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level207 : MonoBehaviour
{
    public AudioClip fireSound, expSound;
    public GameObject fx;
    public Transform midPoint;
    public Transform topPrefab;
    public Button btn;
    public Transform[] paras;
    public Transform[] mids;
    public Transform[] bots;
    /// <summary>
    /// The rows are paras, mids and bots, chosen by curAngles. Column 1 is the left turret's point
    /// and column 0 is the right turret's.
    /// </summary>
    private Transform[][] stuff; 

    public ButtonExtended[] tops;
    /// <summary>
    /// The left turret starts at row 0 and the right at row 2. One left press gives 1, and the
    /// right turret reaches 1 after two presses (2→0→1).
    /// </summary>
    private int[] curAngles = { 0, 2 };
    private float[] realAngles = new float[2];
    // Start is called before the first frame update
    void Start()
    {
        stuff = new Transform[][] { paras, mids, bots };
        tops[0].onPress.AddListener(() =>
        {
            int left= 0;
            int midInd = 1;
            // Wraps around 0, 1, 2, so a press at 2 gives (2+1)%3 = 0.
            curAngles[left] = (curAngles[left] + 1) % 3;
            // The signed angle in degrees from the +x axis to the target is used as the z
            // rotation, so the turret's local right side faces that point.
            realAngles[left] = Vector2.SignedAngle(Vector2.right, stuff[curAngles[left]][midInd].position - tops[left].transform.position);
            tops[left].transform.localRotation = Quaternion.Euler(0, 0, realAngles[left]);
        });

        tops[1].onPress.AddListener(() =>
        {
            int right = 1;
            int midInd = 0;
            curAngles[right] = (curAngles[right] + 1) % 3;
            realAngles[right] = Vector2.SignedAngle(Vector2.right, stuff[curAngles[right]][midInd].position - tops[right].transform.position);
            tops[right].transform.localRotation = Quaternion.Euler(0, 0, realAngles[right]);
        });

        btn.onClick.AddListener(() =>
        {
            btn.interactable = false;
            AudioManager.instance.Play(fireSound);


            // Row 1 is mids, and this is the only pair of choices that wins.
            if (curAngles[0] == 1 && curAngles[1] == 1)
            {
                var topLeft = Instantiate(topPrefab, tops[0].transform.GetChild(0).position, Quaternion.identity, transform);
                var topRight = Instantiate(topPrefab, tops[1].transform.GetChild(0).position, Quaternion.identity, transform);
                topLeft.DOMove(midPoint.position, .5f);
                // Only the right projectile's tween has the callback, and both tweens last 0.5 s,
                // so the two projectiles arrive together.
                topRight.DOMove(midPoint.position, .5f).OnComplete(() =>
                {
                    fx.SetActive(true);
                    AudioManager.instance.Play(expSound);
                    Destroy(topLeft.gameObject);
                    Destroy(topRight.gameObject);

                    this.WaitAndDo(1, () =>
                    {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                });
            }
            else
            {
                var topLeft = Instantiate(topPrefab, tops[0].transform.GetChild(0).position, Quaternion.identity, transform);
                var topRight = Instantiate(topPrefab, tops[1].transform.GetChild(0).position, Quaternion.identity, transform);
                topLeft.DOMove(stuff[curAngles[0]][1].position, 1f);
                topRight.DOMove(stuff[curAngles[1]][0].position, 1f).OnComplete(() =>
                {
                    Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() =>
                    {
                        Destroy(topLeft.gameObject);
                        Destroy(topRight.gameObject);
                        btn.interactable = true;
                    });
                });
            }
        });
    }
}
