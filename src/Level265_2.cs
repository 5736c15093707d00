/*
 * Lets the player draw lines between dots, with each dot taking at most two connections. Pressing
 * a dot spawns a Line from it, Update drags its free end with the mouse, and releasing over
 * another hovered dot fixes the end there. Once every dot has exactly two connections and midDot
 * has been dragged far enough up or down, dragging is locked and the level wins after one second.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level265_2 : MonoBehaviour
{

    public RectTransform canvas;
    public RectTransform midDot;
    public ButtonExtended[] dots;
    public Line linePrefab;
    public float midDotMinY = 100f;
    public Dictionary<ButtonExtended, int> dotConnections = new Dictionary<ButtonExtended, int>();
    /// <summary>
    /// Pointer enter and exit are tracked per dot, so a release can find the dot under the pointer.
    /// </summary>
    public Dictionary<ButtonExtended, bool> isHovering = new Dictionary<ButtonExtended, bool>();


    private Line curLine;
    private bool over;


    void Start()
    {
        foreach (var dot in dots)
        {
            dotConnections.Add(dot, 0);
            isHovering.Add(dot, false);

            dot.onEnter.AddListener(() =>
            {
                isHovering[dot] = true;
                print("hovering " + dot.gameObject.name);
            });

            dot.onExit.AddListener(() =>
            {
                isHovering[dot] = false;
                print("not hovering " + dot.gameObject.name);
            });

            dot.onPress.AddListener(() =>
            {
                if (dotConnections[dot] >= 2) return;
                curLine = Instantiate(linePrefab, transform).Init(canvas);
                curLine.startTarget = dot.transform;
                curLine.SetEndPosToMouse();
            });

            dot.onRelease.AddListener(() =>
            {
                // No line exists when the press came from a dot that was already full.
                if (curLine == null) return;

                bool hasConnected = false;

                foreach (var dot2 in dots)
                {
                    // A line cannot end on its own dot, nor on a dot that has two connections.
                    if (dot2 == dot) continue;
                    if (isHovering[dot2] && dotConnections[dot2] < 2)
                    {
                        AudioManager.PlaySnap();
                        
                        hasConnected = true;
                        dotConnections[dot]++;
                        dotConnections[dot2]++;
                        curLine.endTarget = dot2.transform;
                        // Clearing curLine detaches the line from this script, so Update stops
                        // moving its end.
                        curLine = null;
                        break;
                    }
                }

                if (!hasConnected && curLine != null)
                {
                    // A release over no free dot discards the line without counting a connection.
                    Destroy(curLine.gameObject);
                }
            });
        }
    }

    private void Update()
    {
        if (over) return;

        if (Input.GetMouseButton(0) && curLine != null)
        {
            curLine.SetEndPosToMouse();
        }

        foreach (var item in dotConnections)
        {
            // This returns out of Update, not just the loop, while any dot lacks two connections.
            if (item.Value != 2) return;
        }

        // With the default of 100, midDot must be at y <= -100 or y >= 100; at y = 50 the check
        // keeps waiting.
        if (midDot.anchoredPosition.y > -midDotMinY && midDot.anchoredPosition.y < midDotMinY) return;

        over = true;
        midDot.GetComponent<DraggableItem>().enabled = false;

        this.WaitAndDo(1f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
