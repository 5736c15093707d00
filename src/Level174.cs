/*
 * Scrolls every button down at its own speed while it is not held, wrapping it back to the top
 * after it leaves the bottom of the canvas. When btns[0] touches any trigger, it and btns[1] are
 * hidden, the green object appears at that spot, and the correct prefab follows one second later.
 * speeds and btns are matched by index, so speeds needs at least as many entries.
 */
using UnityEngine;

public class Level174 : MonoBehaviour
{
    public Transform green;

    public RectTransform canvas;

    public float[] speeds;
    public RectTransform[] btns;
    private bool[] pressing;

    // Start is called before the first frame update
    void Start()
    {
        pressing = new bool[btns.Length];
        btns[0].GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener((coll) =>
        {
            btns[0].gameObject.SetActive(false);
            btns[1].gameObject.SetActive(false);
            green.position = btns[0].transform.position;
            green.gameObject.SetActive(true);
            this.WaitAndDo(1f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
        });
        for (int a = 0; a < btns.Length; a++)
        {
            // Copy of the loop index; without it every lambda would capture the same loop variable
            // and hold its final value.
            int curInd = a;
            Component c = btns[a];
            c.GetComponent<ButtonExtended>().onPress.AddListener(() => { pressing[curInd] = true; });
            c.GetComponent<ButtonExtended>().onRelease.AddListener(() => { pressing[curInd] = false; });
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int a = 0; a < btns.Length; a++)
        {
            if (!pressing[a])
            {
                btns[a].anchoredPosition += Vector2.down * speeds[a] * Time.deltaTime;
                // Wraps once the button lies fully below the canvas; with a canvas 1920 high and a
                // button 200 high the limit is -1060, and adding 2120 moves it to 1060, just above
                // the top.
                if (btns[a].anchoredPosition.y < -canvas.sizeDelta.y / 2 - btns[a].sizeDelta.y / 2)
                {
                    btns[a].anchoredPosition += Vector2.up * (canvas.sizeDelta.y + btns[a].sizeDelta.y);
                }
            }
        }
    }
}
