/*
 * Runs a grid maze in which four buttons step a ghost one cell at a time on a 5-by-6 grid, moving
 * its UI rect by a fixed pixel offset per cell. Stepping onto a trap cell shows the wrong prefab
 * and, once that prefab is destroyed, puts the ghost back at its start. Stepping right from (4,0)
 * onto (5,0) wins.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class Level280 : MonoBehaviour
{
    /// <summary>
    /// Pixel distance per cell, applied per axis: a step right adds (145,0) to the anchored
    /// position and a step up adds (0,135).
    /// </summary>
    public Vector2Int offsets = new Vector2Int(145,135);
    public Vector2Int ghostPos = new Vector2Int(0,5);
    private Vector2 ghostStartPos = Vector2.zero;

    public Button[] buttons;
    public RectTransform ghost;
    private Image ghostImage;
    private bool[,] traps;

    private void Start() {
        ghostStartPos = ghost.anchoredPosition;
        ghostImage = ghost.GetComponent<Image>();

        // Indexed [x,y]. The eleven cells listed below are traps, and every other cell is free.
        traps = new bool[5,6];
        traps[0,0] = traps[2,1] = traps[3,1] = traps[4,1] =
        traps[0,2] = traps[4,2] = traps[0,3] = traps[1,3] =
        traps[2,3] = traps[4,3] = traps[2,5] = true;

        buttons[0].onClick.AddListener(() => MoveAt(ghostPos + Vector2Int.left));
        buttons[1].onClick.AddListener(() => MoveAt(ghostPos + Vector2Int.up));
        buttons[2].onClick.AddListener(() => MoveAt(ghostPos + Vector2Int.down));
        buttons[3].onClick.AddListener(() => MoveAt(ghostPos + Vector2Int.right));
    }

    private void MoveAt(Vector2Int newPos) {
        // The ghost is hidden on every step and only shown again on a trap or at the exit.
        ghostImage.enabled = false;
        
        // The exit lies outside the grid, so it is tested before the bounds check. Only a right
        // step from (4,0) can reach it.
        if(newPos.x == 5 && newPos.y == 0) {
            ghost.anchoredPosition += (newPos-ghostPos)*offsets;
            ghostPos = newPos;
            ghostImage.enabled = true;
            foreach(Button b in buttons) b.interactable = false;
            Instantiate(GameManager.instance.correctPrefab,transform).WinOnDestroyed();
            return;
        }

        if(newPos.x < 0 || newPos.x > 4 || newPos.y < 0 || newPos.y > 5) return;
        
        ghost.anchoredPosition += (newPos-ghostPos)*offsets;
        ghostPos = newPos;

        if(traps[newPos.x,newPos.y]) {
            foreach(Button b in buttons) b.interactable = false;
            ghostImage.enabled = true;
            Instantiate(GameManager.instance.wrongPrefab,ghost.transform.position,Quaternion.identity,transform).OnDestroyed(delegate {
                ghost.anchoredPosition = ghostStartPos;
                ghostPos = new Vector2Int(0,5);
                foreach(Button b in buttons) b.interactable = true;
            });
        }
    }
}
