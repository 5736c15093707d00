/*
 * Plays a noughts-and-crosses round where every normal button loses. PlaceX puts X on the pressed
 * cell and O on another, shows a line, and clears the board after the wrong prefab. The special
 * button wins, but only while nothing overlaps oTrig, because oTrig's enter and exit events toggle
 * the button's interactable state.
 */
using UnityEngine;
using UnityEngine.Events;

public class Level287 : MonoBehaviour
{
    private Vector2 oCornerPos = Vector2.zero;

    public GameObject[] lines;
    public RectTransform oCorner;
    public TriggerEmitter oTrig;
    public ButtonExtended[] btns;
    public GameObject hiddenO;
    public GameObject hiddenX;
    public ButtonExtended specialBtn;

    private void Start() {
        oCornerPos = oCorner.anchoredPosition;

        for (int i = 0; i < btns.Length; i++) {
            // A copy of i, so each listener passes its own index.
            int curInd = i;
            btns[i].onPress.AddListener(() => PlaceX(curInd));
        }

        oTrig.OnTriggerEnter2d.AddListener(delegate {
            specialBtn.interactable = false;
        });

        oTrig.OnTriggerExit2d.AddListener(delegate {
            specialBtn.interactable = true;
        });

        specialBtn.onPress.AddListener(delegate {
            AudioManager.PlaySnap();

            specialBtn.interactable = false;
            foreach(ButtonExtended b in btns) b.interactable = false;

            hiddenX.transform.position = specialBtn.transform.position;
            hiddenX.SetActive(true);
            lines[2].SetActive(true);

            this.WaitAndDo(1,delegate {
                Instantiate(GameManager.instance.correctPrefab,transform).WinOnDestroyed();
            });
        });
    }

    private void PlaceX(int place) {
        AudioManager.PlaySnap();

        foreach(ButtonExtended b in btns) b.interactable = false;

        hiddenX.transform.position = btns[place].transform.position;
        hiddenX.SetActive(true);
        // O goes on btns[2] when cell 0 is chosen and on btns[0] otherwise. For example, pressing
        // cell 1 puts O on btns[0] and shows lines[0].
        hiddenO.transform.position = btns[place == 0 ? 2 : 0].transform.position;

        lines[place == 0 ? 1 : 0].SetActive(true);
        hiddenO.SetActive(true);
        // Returns oCorner to the position saved in Start.
        oCorner.anchoredPosition = oCornerPos;    

        this.WaitAndDo(1,delegate {
            Instantiate(GameManager.instance.wrongPrefab,transform).OnDestroyed(delegate {
                hiddenO.SetActive(false);
                hiddenX.SetActive(false);
                foreach(ButtonExtended b in btns) b.interactable = true;
                foreach(GameObject l in lines) l.SetActive(false);
            });
        });
    }
}
