/*
 * Runs a combination lock. Each press toggles one switch's flag, sprite and sound, then compares
 * every flag against correctAnswer. On the first full match it locks all buttons and opens the
 * vault.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level295 : MonoBehaviour
{
    public AudioClip onSound, offSound, vaultSound;
    public ButtonExtended[] btns;
    Image[] btnsI;
    public Sprite[] btnSprites;
    public bool[] selecteds;
    /// <summary>
    /// Read index by index up to btns.Length, so there must be no more buttons than entries. The
    /// matching pattern has buttons 0, 1, 2, 4 and 7 on and the rest off.
    /// </summary>
    bool[] correctAnswer = new bool[] {true, true, true, false, true, false, false, true, false};
    public GameObject vaultClosed, vaultOpen;

    void Start()
    {
        btnsI = new Image[btns.Length];
        selecteds = new bool[btns.Length];

        for(int i = 0; i < btns.Length; i++)
        {
            btnsI[i] = btns[i].GetComponent<Image>();
            // Copies the loop counter so each listener keeps its own index rather than sharing i.
            int curInd = i;
            btns[i].onPress.AddListener(() =>
            {
                selecteds[curInd] = !selecteds[curInd];
                btnsI[curInd].sprite = selecteds[curInd] ? btnSprites[1] : btnSprites[0];
                if(selecteds[curInd])
                {
                    onSound.Play();
                }else
                {
                    offSound.Play();
                }

                for(int j = 0; j < selecteds.Length; j++)
                {
                    if(correctAnswer[j] != selecteds[j])
                    {
                        // Any mismatch ends the press here, so the vault opens only on an exact
                        // match.
                        return;
                    }
                }

                foreach(ButtonExtended btn in btns)
                {
                    btn.interactable = false;
                }

                vaultClosed.ReplaceWith(vaultOpen);
                vaultSound.Play();

                this.WaitAndDo(1f, ()=>
                {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            });
        }
    }
}
