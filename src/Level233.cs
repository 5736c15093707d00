/*
 * Runs a colour-sorting puzzle in which each tube has three layer images, child 0 at the bottom
 * and child 2 at the top, and an alpha above one half marks a filled layer. Update tilts whichever
 * tube is being dragged. When a tilted, dragged tube enters a trigger emitter, Pour moves its
 * topmost visible layer into the lowest empty layer under that emitter's transform. After every
 * pour, CheckSuccess tests all tubes, and once each one passes it shows the correct prefab a
 * single time, guarded by over.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level233 : MonoBehaviour
{
    public AudioClip ses;

    public DraggableItem[] tubes;
    public Transform yPosition;

    public TriggerEmitter[] tEmitters;
    public Sprite[] blueSprites, redSprites, yellowSprites;

    bool over;

    #region Unity Methods
    private void Start()
    {
        for (int i = 0; i < tEmitters.Length; i++)
        {
            // Copying into locals gives each listener its own emitter and target; a lambda that
            // captured the loop variable i would see its final value.
            var tEmitter = tEmitters[i];
            var t = tEmitter.transform;
            tEmitter.OnTriggerEnter2d.AddListener((coll) =>
            {
                if (coll.GetComponent<DraggableItem>().dragging)
                {
                    // Update tilts a dragged tube to -15 degrees, so a pour needs at least one
                    // tilted frame after the drag starts.
                    if(coll.transform.rotation != Quaternion.identity)
                        Pour(coll.transform, t);
                }
            });
        }
    }

    private void Update()
    {
        for (int i = 0; i < tubes.Length; i++)
        {
            if (tubes[i].dragging)
            {
                // Moving the dragged tube to the last sibling draws it above the other UI tubes.
                tubes[i].transform.SetAsLastSibling();
                tubes[i].transform.rotation = Quaternion.Euler(0, 0, -15);
            }
            else
            {
                tubes[i].transform.rotation = Quaternion.identity;
            }
        }
    }

    private void Pour(Transform from, Transform to)
    {
        // A full target stops the pour before anything is removed from the source, so no colour is
        // lost.
        if (IsFull(to))
            return;

        string fromColor = "";
        // Searches from the top layer down, so the first visible image is the one poured out.
        for (int i = 2; i >= 0; i--)
        {
            var fromImg = from.GetChild(i).GetComponent<Image>();
            if (fromImg.color.a != 0)
            {
                fromImg.color = new Color(1, 1, 1, 0);

                if (fromImg.sprite.name.Contains("blue"))
                    fromColor = "blue";
                else if (fromImg.sprite.name.Contains("red"))
                    fromColor = "red";
                else if (fromImg.sprite.name.Contains("yellow"))
                    fromColor = "yellow";

                break;
            }
        }

        // An empty tube has nothing to pour.
        if (fromColor == "")
            return;

        for (int i = 0; i <= 2; i++)
        {
            var toImg = to.GetChild(i).GetComponent<Image>();
            // Fills the lowest empty slot and uses the sprite for that slot index; e.g. blue
            // poured onto a tube with only its bottom layer filled becomes blueSprites[1] in child
            // 1.
            if (toImg.color.a <= .5f)
            {
                ses.Play();

                toImg.color = Color.white;

                if (fromColor == "blue")
                    toImg.sprite = blueSprites[i];
                else if (fromColor == "red")
                    toImg.sprite = redSprites[i];
                else if (fromColor == "yellow")
                    toImg.sprite = yellowSprites[i];

                break;
            }
        }

        CheckSuccess();
    }

    private bool IsFull(Transform t)
    {
        for (int i = 0; i <= 2; i++)
        {
            if (t.GetChild(i).GetComponent<Image>().color.a <= .5f)
                return false;
        }
        return true;
    }

    /// <summary>
    /// A tube passes if its bottom layer is empty and the two above are empty too, or if each filled
    /// layer above has a sprite whose name contains the bottom layer's colour.
    /// </summary>
    private void CheckSuccess()
    {
        for (int i = 0; i < tubes.Length; i++)
        {
            var firstIm = tubes[i].transform.GetChild(0).GetComponent<Image>();

            // A bottom sprite whose name matches no colour keeps "white", so upper layers must
            // then contain "white" in their sprite names to pass.
            string color = "white";
            if (firstIm.color.a <= .5f)
            {
                color = "0";
            }
            else
            {
                if (firstIm.sprite.name.Contains("blue"))
                    color = "blue";
                else if (firstIm.sprite.name.Contains("red"))
                    color = "red";
                else if (firstIm.sprite.name.Contains("yellow"))
                    color = "yellow";
            }

            Debug.Log("tube" + i + "  0: " + color);

            for (int j = 1; j <= 2; j++)
            {
                var im = tubes[i].transform.GetChild(j).GetComponent<Image>();

                Debug.Log("tube" + i + "  a: " + im.color.a + "  " + j + ": " + im.sprite.name);

                if (color == "0")
                {
                    if (im.color.a >= .5f)
                        return;
                }
                else
                {
                    // Only a filled upper layer must carry the bottom layer's colour.
                    if (im.color.a > .5f && !im.sprite.name.Contains(color))
                        return;
                }
            }
        }

        if (over)
            return;
        // over makes sure the win is scheduled once, even if later pours keep every tube passing.
        over = true;
        this.WaitAndDo(.5f, () => Instantiate(
            GameManager.instance.correctPrefab, transform).WinOnDestroyed());
    }
    #endregion
}
