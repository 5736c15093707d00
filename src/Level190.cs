/*
 * Two buttons step a counter from 0 to 99, shown in numField. The level is won when the counter
 * reads 9 while the phone is upside down, and both buttons are then locked.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Level190 : MonoBehaviour {
    public TextMeshProUGUI numField;
    public Button up;
    public Button down;

    private int num;
    private bool over;

	void Start () {
        up.onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            if (num < 99) {
                num++;
                // The value 6 is skipped in both directions: up from 5 lands on 7, and down from 7
                // lands on 5.
                if (num == 6) {
                    num++;
                }
                numField.text = num.ToString();
            }
        });

        down.onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            if (num > 0) {
                num--;
                if (num == 6) {
                    num--;
                }
                numField.text = num.ToString();
            }
        });
    }
	
	void Update () {
		if (over)
            return;
        if (GameManager.orientation == DeviceOrientation.PortraitUpsideDown && num == 9) {
            // over ensures the win is scheduled only once.
            over = true;
            up.interactable = down.interactable = false;
            this.WaitAndDo(1, () => {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        }
	}
}
