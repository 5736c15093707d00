/*
 * Runs a stick puzzle. Pressing a stick hides it, and after each removal the sticks still visible
 * are compared against a solution for the current language. A match wins and locks the sticks.
 * Reaching the removal limit without a match shows the wrong effect and brings every stick back.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Level80_new : MonoBehaviour {
    public ButtonExtended[] sticks;
    public AudioClip deleteSound;

    private int count = 0;
    /// <summary>
    /// ES and IT allow 5 removals and every other language allows 6. This matches the false entries
    /// in each solution: 5 in esItSolution and 6 in defaultSolution. The limit is therefore reached
    /// exactly when the last allowed stick is removed.
    /// </summary>
    private int countMax {
        get {
            if (Strings.curLang == Strings.Language.ES) {
                return 5;
            } else if (Strings.curLang == Strings.Language.IT) {
                return 5;
            } else {
                return 6;
            }
        }
    }

    // Start is called before the first frame update
    void Start() {
        foreach (var stick in sticks) {
            stick.onEnter.AddListener(() => {
                count++;
                AudioManager.instance.Play(deleteSound);
                stick.gameObject.SetActive(false);
                if (IsCompleted()) {
                    Dis();
                    Instantiate(GameManager.instance.correctPrefab, this.transform).WinOnDestroyed();
                } else {
                    if (count >= countMax) {
                        Res();
                    }
                }
            });

        }
    }

    void Dis() {
        foreach (var stick in sticks) {
            stick.interactable = false;
        }
    }
    public void Res() {
        Instantiate(GameManager.instance.wrongPrefab, this.transform);
        foreach (var stick in sticks) {
            stick.gameObject.SetActive(true);
        }
        count = 0;
    }

    /// <summary>
    /// Each solution entry says whether the stick at that index must still be active. Every stick
    /// is checked, so both arrays need at least sticks.Length entries.
    /// </summary>
    bool IsCompleted() {
        bool[] defaultSolution = new bool[] { true, false, false, true, false, true, true, true, true, false, false, false, true, true, true };
        bool[] esItSolution = new bool[] { false, true, true, false, true, false, false, false, true, true, true, true, true, true, true };
        bool[] solution = null;
        if (Strings.curLang == Strings.Language.ES) {
            solution = esItSolution;
        } else if (Strings.curLang == Strings.Language.IT) {
            solution = esItSolution;
        } else {
            solution = defaultSolution;
        }

        for (int i = 0; i < sticks.Length; i++) {
            if (sticks[i].gameObject.activeSelf != solution[i]) return false;
        }
        return true;
    }
}
