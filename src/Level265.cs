/*
 * Lets the player drag a line from each dot onto an item: line i belongs to dot i, follows the
 * pointer in Update while that dot is held, and snaps to the first item the pointer enters. Each
 * new match calls CheckWin, which does nothing until items 0 to 3 are all taken and then shows the
 * correct or wrong prefab after one second. On the wrong path, every match is cleared and every
 * line collapsed once that prefab is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;

public class Level265 : MonoBehaviour
{

    public Transform canvas;
    public ButtonExtended[] items;
    public RectTransform[] lines;
    public ButtonExtended[] dots;


    private Camera cam;
    /// <summary>
    /// Indexed by dot index but sized by lines, so dots and lines must pair up one to one.
    /// </summary>
    private bool[] isPressed;
    private int[] lineMatches;


    void Start()
    {
        cam = Camera.main;
        isPressed = new bool[lines.Length];
        lineMatches = new int[lines.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            // -1 marks a line that is not attached to any item.
            lineMatches[i] = -1;
        }

        for (int i = 0; i < dots.Length; i++)
        {
            int curInd = i;
            ButtonExtended item = dots[i];
            item.onPress.AddListener(() =>
            {
                isPressed[curInd] = true;
            });

            item.onRelease.AddListener(() =>
            {
                isPressed[curInd] = false;
                if (lineMatches[curInd] == -1)
                {
                    // An unmatched line shrinks back to a 20 by 20 stub when its dot is released.
                    lines[curInd].sizeDelta = new Vector2(20f, 20f);
                }
            });
        }

        for (int i = 0; i < items.Length; i++)
        {
            int curInd = i;
            var curItem = items[i];
            curItem.onEnter.AddListener(() =>
            {
                for (int j = 0; j < isPressed.Length; j++)
                {
                    if (isPressed[j] && lineMatches[j] == -1)
                    {
                        // The item stops taking pointer events, so no later line can claim it.
                        curItem.GetComponent<Image>().raycastTarget = false;
                        lineMatches[j] = curInd;
                        AudioManager.PlaySnap();
                        MoveLineAt(lines[j], curItem.transform.position);
                        CheckWin();
                    }
                }
            });
        }
    }

    private void Update()
    {
        for (int i = 0; i < lines.Length; i++)
        {
            if (isPressed[i] && lineMatches[i] == -1)
            {
                MoveLineAt(lines[i], cam.ScreenToWorldPoint(Input.mousePosition));
            }
        }
    }

    private void MoveLineAt(RectTransform line, Vector2 pos)
    {
        // Converts the world offset from the line's origin into canvas units. For an offset of
        // (30, 40) at scale 1, the line becomes 50 wide and is rotated 53.13 degrees so that it
        // points at pos.
        var end = ((pos - (Vector2)line.transform.position) / canvas.localScale.x);
        line.sizeDelta = new Vector2(end.magnitude, 20f);
        line.transform.localRotation = Quaternion.Euler(0f, 0f, -Vector2.SignedAngle(end, Vector2.right));
    }

    private void CheckWin()
    {
        // Nothing is decided until each of items 0 to 3 is held by some line.
        if (!lineMatches.Any(v => v == 0) || !lineMatches.Any(v => v == 1) || !lineMatches.Any(v => v == 2) || !lineMatches.Any(v => v == 3)) return;

        bool over = true;
        bool[] lineCheck = new bool[4];

        for (int i = 0; i < lines.Length; i++)
        {
            if (i < 4 && lineMatches[i] == -1)
            {
                over = false;
                break;
            }
            if (i >= 4 && lineMatches[i] != -1)
            {
                over = false;
                break;
            }
        }

        if (over)
        {
            // Each of items 0 to 3 must be reached by one of the first four lines.
            for (int i = 0; i < 4; i++)
            {
                lineCheck[lineMatches[i]] = true;
            }

            if (lineCheck.Any(v => v == false))
            {
                over = false;
            }
        }

        if (over)
        {
            this.WaitAndDo(1f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                
                for (int i = 0; i < dots.Length; i++)
                {
                    dots[i].GetComponent<Image>().raycastTarget = false;
                }
            });
        }
        else
        {
            this.WaitAndDo(1f, () =>
            {
                Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() =>
                {
                     for (int i = 0; i < items.Length; i++)
                    {
                        items[i].GetComponent<Image>().raycastTarget = true;
                    }
                    for (int i = 0; i < lines.Length; i++)
                    {
                        lineMatches[i] = -1;
                        // The dots are released here as well as their matches cleared, so play
                        // starts again from an empty board.
                        dots[i].OnPointerUp(null);
                        // Aiming a line at its own position gives a zero offset, collapsing it to
                        // no length.
                        MoveLineAt(lines[i], lines[i].transform.position);
                    }
                });
                
            });
        }
    }
}
