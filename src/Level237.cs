/*
 * Runs a puzzle in which the cat must reach a fish while a dog guards it. Until the dog is dizzy,
 * starting to drag the cat ends the drag after 0.2 s and sends the dog to it, followed by the
 * wrong prefab and a reset of both positions. Dragging the bone makes the dog's eyes follow it,
 * and LateUpdate logs the bone's movement each frame. Every 2 s, Calc averages that movement, and
 * once the average reaches speedToGetDizzy the dog turns dizzy and the cat's box collider is
 * enabled, so the cat's trigger can fire the eat-and-win sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Level237 : MonoBehaviour
{
    public AudioClip catchSound, eatSound, dizzySound;

    public float speedToGetDizzy = 20;

    public Transform fish, catMouth;

    public DraggableItem cat;

    public RectTransform dog, bone;

    public RectTransform[] eyes;

    public GameObject dogDizzy;

    private Vector2 boneLastPos;

    /// <summary>
    /// Two entries each, one per dog eye; eyes must therefore hold at least two transforms.
    /// </summary>
    private Vector2[] eyeStartPoses = new Vector2[2];
    private Vector2[] eyeOffset = new Vector2[2];

    private List<float> speed = new List<float>();

    private bool isDizzy;
    private bool isBoneHolding;

    private Vector2 catStartPos, dogStartPos;

    #region Unity Methods
    private void Start()
    {
        eyeStartPoses[0] = eyes[0].anchoredPosition;
        eyeStartPoses[1] = eyes[1].anchoredPosition;
        catStartPos = cat.GetComponent<RectTransform>().anchoredPosition;
        dogStartPos = dog.anchoredPosition;
        boneLastPos = bone.anchoredPosition;

        #region Cat Drag

        cat.DragStartedEvent.AddListener(() =>
        {
            cat.GetComponent<AudioSource>().Play();
            this.WaitAndDo(.2f, () =>
            {
                // isDizzy is read after the 0.2 s delay, so the cat can be held briefly before
                // being caught.
                if (!isDizzy)
                {
                    catchSound.Play();

                    // Clears dragging and calls OnPointerUp to end the player's drag from code
                    // before the dog moves in.
                    cat.dragging = false;
                    cat.OnPointerUp(null);

                    dog.DOMove(cat.transform.position, 1).OnComplete(() =>
                        Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(() =>
                        {
                            dog.anchoredPosition = dogStartPos;
                            cat.GetComponent<RectTransform>().anchoredPosition = catStartPos;
                            cat.enabled = true;
                        }));
                }
            });
        });

        cat.DragEndedEvent.AddListener(() =>
        {
            cat.GetComponent<AudioSource>().Stop();
        });

        #endregion

        #region Cat Eat
        // Any collider entering the cat's trigger starts the eat sequence; no tag is checked.
        cat.GetComponent<TriggerEmitter>().OnTriggerEnter2d.AddListener(coll =>
        {
            cat.GetComponent<AudioSource>().Stop();
            eatSound.Play();
            cat.enabled = false;
            fish.DOMove(catMouth.position, 1);
            fish.DOScale(0, 1).OnComplete(() => Instantiate(
                GameManager.instance.correctPrefab, transform).WinOnDestroyed());
        });
        #endregion

        #region Bone Drag
        var di = bone.GetComponent<DraggableItem>();

        di.DragStartedEvent.AddListener(() =>
        {
            bone.transform.SetAsLastSibling();
            isBoneHolding = true;
        });

        di.DragEndedEvent.AddListener(() =>
        {
            isBoneHolding = false;
        });
        #endregion

        StartCoroutine(Calc());
    }

    private void LateUpdate()
    {
        if (isBoneHolding)
        {
            // Each eye moves at most 10 units from its rest point, toward the bone's anchored
            // position.
            eyeOffset[0] = (bone.anchoredPosition - eyes[0].anchoredPosition).normalized * 10;
            eyeOffset[1] = (bone.anchoredPosition - eyes[1].anchoredPosition).normalized * 10;
        }
        else
        {
            eyeOffset[0] = eyeOffset[1] = Vector2.zero;
        }

        // Adding the dog's displacement from its start keeps the eyes on the dog while it tweens
        // toward the cat.
        eyes[0].anchoredPosition = eyeOffset[0] + eyeStartPoses[0] + (dog.anchoredPosition - dogStartPos);
        eyes[1].anchoredPosition = eyeOffset[1] + eyeStartPoses[1] + (dog.anchoredPosition - dogStartPos);

        // A sample is added every frame, whether or not the bone is held, so the average is in
        // anchored units per frame and depends on frame rate; e.g. a bone moving 30 units per
        // frame gives 30, which meets the default threshold of 20.
        speed.Add((bone.anchoredPosition - boneLastPos).magnitude);
        boneLastPos = bone.anchoredPosition;
    }
    #endregion

    private IEnumerator Calc()
    {
        float totalSpeed;
        do
        {
            yield return new WaitForSeconds(2);
            totalSpeed = 0;
            for (int i = 0; i < speed.Count; i++)
                totalSpeed += speed[i];

            // If no frame ran in the 2 s, 0 divided by 0 gives NaN, which fails the >= test and
            // keeps the loop going.
            totalSpeed /= speed.Count;
            speed.Clear();

            print("avg spd:" + totalSpeed);

        } while (!(totalSpeed >= speedToGetDizzy));

        // The eat trigger on the cat depends on this collider, so the fish can be reached only
        // after this point.
        cat.GetComponent<BoxCollider2D>().enabled = true;

        dizzySound.Play();
        isDizzy = true;
        dogDizzy.SetActive(true);
        dog.gameObject.SetActive(false);
        eyes[0].gameObject.SetActive(false);
        eyes[1].gameObject.SetActive(false);
    }
}
