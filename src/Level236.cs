/*
 * Lets the player position the cat by dragging the mountain, then press a button to jump. If the
 * cat is right of successPos at that moment, it follows the success path and the level is won;
 * otherwise it follows the fall path, and the wrong prefab's destruction calls Res, which restores
 * the saved positions and re-enables the button and mountain.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Level236 : MonoBehaviour
{
    public DraggableItem mountain;

    public AudioClip fallSound, jumpSound;

    public Button btn;

    public Transform cat, successPos, limitPos;
    public Transform[] fallJumpPos, successJumpPos;

    private Vector3 catParentStartPos, catStartPos;

    #region Unity Methods
    void Start()
    {
        catParentStartPos = cat.parent.position;
        catStartPos = cat.position;

        // Waypoints are read once in Start, so moving their transforms later does not change
        // either path.
        Vector3[] fallPos = new Vector3[fallJumpPos.Length];
        for (int i = 0; i < fallPos.Length; i++)
            fallPos[i] = fallJumpPos[i].position;

        Vector3[] sPos = new Vector3[successJumpPos.Length];
        for (int i = 0; i < sPos.Length; i++)
            sPos[i] = successJumpPos[i].position;


        btn.onClick.AddListener(() =>
        {
            btn.interactable = false;
            // The button and mountain are disabled, so the cat's position cannot change during a
            // jump.
            mountain.Disable();

            // Only the x position at the moment of the press is compared.
            if (cat.position.x > successPos.position.x)
            {
                jumpSound.Play();
                cat.DOPath(sPos, .8f, PathType.CatmullRom, PathMode.Full3D, 10);

                // The win appears at 1.5 s, after the 0.8 s success path has finished.
                this.WaitAndDo(1.5f, () => Instantiate(
                    GameManager.instance.correctPrefab, transform).WinOnDestroyed());
            }
            else
            {
                fallSound.Play();
                cat.DOPath(fallPos, 1.5f, PathType.CatmullRom, PathMode.Full3D, 10);

                this.WaitAndDo(1.5f, () => Instantiate(
                    GameManager.instance.wrongPrefab, transform).OnDestroyed(() => Res()));
            }
        });
    }
    #endregion

    private void Res()
    {
        // Both the parent and the cat are restored, since either may have moved before the jump.
        cat.parent.position = catParentStartPos;
        cat.position = catStartPos;
        btn.interactable = true;
        mountain.Enable();
    }
}
