/*
 * Wins on the hundredth click of btn. Starting to drag zero cuts the remaining count to 1: after
 * 30 clicks, with 70 left, one drag and then one click win.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level88 : MonoBehaviour {
    public Button btn;
    public DraggableItem zero;
    private int clicksLeft = 100;

    void Start() {
        
        zero.DragStartedEvent.AddListener(() => {
            if (clicksLeft > 1) clicksLeft = 1;
        });

        btn.onClick.AddListener(() => {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            clicksLeft--;
            if (clicksLeft == 0) {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            }
        });
    }
}
