/*
 * Runs a river-crossing puzzle with three items. Each item is shown as three GameObjects: left
 * bank, right bank and boat, and the handlers keep one of them active. A button sends the boat
 * between two bank points with a tween. Clicking an item on the bank where the boat rests swaps it
 * into the boat, and clicking it in the boat drops it on that bank. After each move CheckLost
 * reads which objects are active and spawns either a win prefab or a wrong prefab, whose
 * destruction calls Res to put everything back on the right bank.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class Level112 : MonoBehaviour
{
    /// <summary>
    /// Values 0, 1 and 2 index the sheep, marul and wolf arrays, so each array needs its left,
    /// right and boat objects in that order.
    /// </summary>
    enum Pos { Left, Right, Boat }

    public AudioClip snapSound;
    public AudioClip slideSound;

    public Button boat;

    public Transform boatPosLeft;
    public Transform boatPosRight;

    /// <summary>
    /// Starts false because Res puts the boat at boatPosRight. It flips only when a tween finishes,
    /// not when one starts.
    /// </summary>
    bool isOnLeft = false;
    /// <summary>
    /// True while the boat is moving. Every item handler returns early while it is set, so nothing
    /// is loaded or dropped during a crossing.
    /// </summary>
    bool isFloating = false;

    public GameObject[] sheep;
    public GameObject[] marul;
    public GameObject[] wolf;

    void Start()
    {
        // Disabling the button during the trip stops a second click from starting a tween toward
        // the other side. The completion callback re-enables the button and records the new bank.
        boat.onClick.AddListener(() =>
        {
            isFloating = true;
            boat.enabled = false;
            slideSound.Play();

            if (isOnLeft == false)
            {
                boat.transform.DOMove(boatPosLeft.position, 1f).SetEase(Ease.InOutQuad).OnComplete(() =>
                {
                    isFloating = false;
                    boat.enabled = true;
                    isOnLeft = true;
                });
            }
            else
            {
                boat.transform.DOMove(boatPosRight.position, 1f).SetEase(Ease.InOutQuad).OnComplete(() =>
                {
                    isFloating = false;
                    boat.enabled = true;
                    isOnLeft = false;
                });
            }
        });


        // Bank handlers act only when the boat is on their bank. Right-bank handlers return while
        // isOnLeft is true, and left-bank ones return while it is false.
        sheep[(int)Pos.Right].GetComponent<Button>().onClick.AddListener(() =>
        {
            if (isFloating) return;
            if (isOnLeft) return;
            // Whatever is already in the boat is first sent back to this bank, so the boat holds
            // at most one item. This must come before loading the clicked item; otherwise the same
            // check would see the newly active boat object and unload it again at once.
            if (sheep[(int)Pos.Boat].activeSelf)
            {
                sheep[(int)Pos.Boat].SetActive(false);
                sheep[(int)Pos.Right].SetActive(true);
            }
            if (marul[(int)Pos.Boat].activeSelf)
            {
                marul[(int)Pos.Boat].SetActive(false);
                marul[(int)Pos.Right].SetActive(true);
            }
            if (wolf[(int)Pos.Boat].activeSelf)
            {
                wolf[(int)Pos.Boat].SetActive(false);
                wolf[(int)Pos.Right].SetActive(true);
            }

            sheep[(int)Pos.Right].SetActive(false);
            sheep[(int)Pos.Boat].SetActive(true);

            CheckLost();
        });


        marul[(int)Pos.Right].GetComponent<Button>().onClick.AddListener(() =>
        {
            if (isFloating) return;
            if (isOnLeft) return;
            if (sheep[(int)Pos.Boat].activeSelf)
            {
                sheep[(int)Pos.Boat].SetActive(false);
                sheep[(int)Pos.Right].SetActive(true);
            }
            if (marul[(int)Pos.Boat].activeSelf)
            {
                marul[(int)Pos.Boat].SetActive(false);
                marul[(int)Pos.Right].SetActive(true);
            }
            if (wolf[(int)Pos.Boat].activeSelf)
            {
                wolf[(int)Pos.Boat].SetActive(false);
                wolf[(int)Pos.Right].SetActive(true);
            }

            marul[(int)Pos.Right].SetActive(false);
            marul[(int)Pos.Boat].SetActive(true);

            CheckLost();
        });

        wolf[(int)Pos.Right].GetComponent<Button>().onClick.AddListener(() =>
        {
            if (isFloating) return;
            if (isOnLeft) return;
            if (sheep[(int)Pos.Boat].activeSelf)
            {
                sheep[(int)Pos.Boat].SetActive(false);
                sheep[(int)Pos.Right].SetActive(true);
            }
            if (marul[(int)Pos.Boat].activeSelf)
            {
                marul[(int)Pos.Boat].SetActive(false);
                marul[(int)Pos.Right].SetActive(true);
            }
            if (wolf[(int)Pos.Boat].activeSelf)
            {
                wolf[(int)Pos.Boat].SetActive(false);
                wolf[(int)Pos.Right].SetActive(true);
            }

            // Example: the sheep is in the boat and the wolf is clicked on the right bank. The
            // sheep's boat object goes off and its right one on, then the wolf's right object goes
            // off and its boat one on.
            wolf[(int)Pos.Right].SetActive(false);
            wolf[(int)Pos.Boat].SetActive(true);

            CheckLost();
        });

        // These mirror the right-bank handlers, unloading to and loading from the left bank when
        // the boat is there.
        sheep[(int)Pos.Left].GetComponent<Button>().onClick.AddListener(() =>
        {
            if (isFloating) return;
            if (!isOnLeft) return;
            if (sheep[(int)Pos.Boat].activeSelf)
            {
                sheep[(int)Pos.Boat].SetActive(false);
                sheep[(int)Pos.Left].SetActive(true);
            }
            if (marul[(int)Pos.Boat].activeSelf)
            {
                marul[(int)Pos.Boat].SetActive(false);
                marul[(int)Pos.Left].SetActive(true);
            }
            if (wolf[(int)Pos.Boat].activeSelf)
            {
                wolf[(int)Pos.Boat].SetActive(false);
                wolf[(int)Pos.Left].SetActive(true);
            }

            sheep[(int)Pos.Left].SetActive(false);
            sheep[(int)Pos.Boat].SetActive(true);

            CheckLost();
        });

        marul[(int)Pos.Left].GetComponent<Button>().onClick.AddListener(() =>
        {
            if (isFloating) return;
            if (!isOnLeft) return;
            if (sheep[(int)Pos.Boat].activeSelf)
            {
                sheep[(int)Pos.Boat].SetActive(false);
                sheep[(int)Pos.Left].SetActive(true);
            }
            if (marul[(int)Pos.Boat].activeSelf)
            {
                marul[(int)Pos.Boat].SetActive(false);
                marul[(int)Pos.Left].SetActive(true);
            }
            if (wolf[(int)Pos.Boat].activeSelf)
            {
                wolf[(int)Pos.Boat].SetActive(false);
                wolf[(int)Pos.Left].SetActive(true);
            }

            marul[(int)Pos.Left].SetActive(false);
            marul[(int)Pos.Boat].SetActive(true);

            CheckLost();
        });

        wolf[(int)Pos.Left].GetComponent<Button>().onClick.AddListener(() =>
        {
            if (isFloating) return;
            if (!isOnLeft) return;
            if (sheep[(int)Pos.Boat].activeSelf)
            {
                sheep[(int)Pos.Boat].SetActive(false);
                sheep[(int)Pos.Left].SetActive(true);
            }
            if (marul[(int)Pos.Boat].activeSelf)
            {
                marul[(int)Pos.Boat].SetActive(false);
                marul[(int)Pos.Left].SetActive(true);
            }
            if (wolf[(int)Pos.Boat].activeSelf)
            {
                wolf[(int)Pos.Boat].SetActive(false);
                wolf[(int)Pos.Left].SetActive(true);
            }

            wolf[(int)Pos.Left].SetActive(false);
            wolf[(int)Pos.Boat].SetActive(true);

            CheckLost();
        });


        // Dropping from the boat needs no bank check, because the item lands on whichever bank
        // isOnLeft names.
        sheep[(int)Pos.Boat].GetComponent<Button>().onClick.AddListener(() =>
        {
            if (isFloating) return;
            sheep[(int)Pos.Boat].SetActive(false);
            sheep[isOnLeft ? (int)Pos.Left : (int)Pos.Right].SetActive(true);
            CheckLost();
        });

        marul[(int)Pos.Boat].GetComponent<Button>().onClick.AddListener(() =>
        {
            if (isFloating) return;
            marul[(int)Pos.Boat].SetActive(false);
            marul[isOnLeft ? (int)Pos.Left : (int)Pos.Right].SetActive(true);
            CheckLost();
        });

        wolf[(int)Pos.Boat].GetComponent<Button>().onClick.AddListener(() =>
        {
            if (isFloating) return;
            wolf[(int)Pos.Boat].SetActive(false);
            wolf[isOnLeft ? (int)Pos.Left : (int)Pos.Right].SetActive(true);
            CheckLost();
        });
    }

    /// <summary>
    /// Restores the starting layout: the boat jumps to the right point with no tween and its button
    /// is on, and each item is visible only on the right bank. isFloating is left as it is.
    /// </summary>
    void Res()
    {
        isOnLeft = false;
        boat.transform.position = boatPosRight.position;
        boat.enabled = true;
        sheep[(int)Pos.Left].SetActive(false);
        sheep[(int)Pos.Right].SetActive(true);
        sheep[(int)Pos.Boat].SetActive(false);
        marul[(int)Pos.Left].SetActive(false);
        marul[(int)Pos.Right].SetActive(true);
        marul[(int)Pos.Boat].SetActive(false);
        wolf[(int)Pos.Left].SetActive(false);
        wolf[(int)Pos.Right].SetActive(true);
        wolf[(int)Pos.Boat].SetActive(false);
    }


    /// <summary>
    /// Reads only the bank objects, never the boat slot or the boat's side. The win test runs
    /// first. The later checks flag a bank holding exactly sheep and wolf, or exactly sheep and
    /// marul, and place the wrong prefab on the sheep or the marul.
    /// </summary>
    void CheckLost()
    {
        // A win needs all three left-bank objects active; WinOnDestroyed is called on the spawned
        // prefab.
        if (sheep[(int)Pos.Left].activeSelf && wolf[(int)Pos.Left].activeSelf && marul[(int)Pos.Left].activeSelf)
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        }
        else if (sheep[(int)Pos.Left].activeSelf && wolf[(int)Pos.Left].activeSelf && !marul[(int)Pos.Left].activeSelf)
        {
            Instantiate(GameManager.instance.wrongPrefab, sheep[(int)Pos.Left].transform.position, Quaternion.identity, transform)
                .OnDestroyed(() =>
                {
                    Res();
                });
        }
        else if (sheep[(int)Pos.Left].activeSelf && !wolf[(int)Pos.Left].activeSelf && marul[(int)Pos.Left].activeSelf)
        {
            Instantiate(GameManager.instance.wrongPrefab, marul[(int)Pos.Left].transform.position, Quaternion.identity, transform)
                .OnDestroyed(() =>
                {
                    Res();
                });
        }
        else if (sheep[(int)Pos.Right].activeSelf && wolf[(int)Pos.Right].activeSelf && !marul[(int)Pos.Right].activeSelf)
        {
            Instantiate(GameManager.instance.wrongPrefab, sheep[(int)Pos.Right].transform.position, Quaternion.identity, transform)
                .OnDestroyed(() =>
                {
                    Res();
                });
        }
        else if (sheep[(int)Pos.Right].activeSelf && !wolf[(int)Pos.Right].activeSelf && marul[(int)Pos.Right].activeSelf)
        {
            Instantiate(GameManager.instance.wrongPrefab, marul[(int)Pos.Right].transform.position, Quaternion.identity, transform)
                .OnDestroyed(() =>
                {
                    Res();
                });
        }
        else
        {
            // Plays when the move leaves neither a winning nor a losing layout.
            snapSound.Play();
        }
    }


}
