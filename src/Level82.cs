/*
 * The player numbers the buttons by pressing them, and numbers[k] appears on the k-th button
 * pressed. Once every button has been pressed, the order is checked: it either wins or clears
 * everything for another try.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Level82 : MonoBehaviour {
    public Transform[] numbers;
    public Button[] buttons;

    private int[] sel;
    private int lastNum = 0;

    // Start is called before the first frame update
    void Start() {
		sel = new int[buttons.Length];

		for (int i = 0; i < buttons.Length; i++) {
            var curInd = i;
			sel[i] = -1;
			buttons[i].onClick.AddListener(() => {
				// sel holds each button's press index, or -1 while unpressed, so pressing a button
				// twice does nothing.
				if (lastNum < buttons.Length && sel[curInd] == -1) {
					sel[curInd] = lastNum;
					numbers[lastNum].gameObject.SetActive(true);
					numbers[lastNum].transform.position = buttons[curInd].transform.position;

					lastNum++;

					if (lastNum == buttons.Length) {
						// Pressing buttons 5, 4, 3, 2, 1, 0 in that order gives sel values
						// 5,4,3,2,1,0, the only winning order.
						if (sel[0] == 5 && sel[1] == 4 && sel[2] == 3 && sel[3] == 2 && sel[4] == 1 && sel[5] == 0) {
							Instantiate(GameManager.instance.correctPrefab, this.transform).WinOnDestroyed();
						} else {
							Instantiate(GameManager.instance.wrongPrefab, this.transform);
							for (int j = 0; j < numbers.Length; j++) {
								numbers[j].gameObject.SetActive(false);
							}
							for (int j = 0; j < buttons.Length; j++) {
								sel[j] = -1;
							}
							lastNum = 0;
						}
					}
				}
			});
		}
    }
}
