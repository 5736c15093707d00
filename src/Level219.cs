/*
 * A car drives toward carTarget while turning, 1.5 s after each start. A Player-tagged collider
 * touching the car saves it and wins. If the car hasn't been saved a second into its drive, it
 * explodes and a wrong prefab appears; destroying that prefab calls Res, which runs the drive
 * again.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level219 : MonoBehaviour
{

    public AudioClip carSound, crashSound;

    public TriggerEmitter car;
    public Transform carTarget;
    public Animator expAnim;
    Vector3 carStartPos;
    Quaternion carStartRot;

    bool isCarSaved;

    bool over;

    void Start()
    {
        carStartPos = car.transform.position;
        carStartRot = car.transform.rotation;

        car.OnTriggerEnter2d.AddListener(coll =>
        {
            // The over check keeps a touch after the explosion, or a second touch after a save,
            // from counting.
            if (coll.CompareTag("Player") && !over)
            {
                isCarSaved = true;
                Success();
            }
        });

        StartCoroutine(CarMove());
    }

    IEnumerator CarMove()
    {
        // Each run restarts from the saved pose, undoing the last drive and turn.
        car.transform.position = carStartPos;
        car.transform.rotation = carStartRot;
        yield return new WaitForSeconds(1.5f);

        AudioManager.instance.Play(carSound);
        car.transform.DOMove(carTarget.position, 1f).SetId("seq");
        car.transform.DORotate(new Vector3(0,0,-40f), 0.6f).SetId("seq");

        yield return new WaitForSeconds(1f);

        // Checked when the 1 s move ends; a touch during the wait or the drive counts as a save.
        if (!isCarSaved)
        {
            // The exploded car can no longer be saved until Res drives it again.
            over = true;
            expAnim.Play("explosion");
            this.WaitAndDo(1f, () =>
            {
                Instantiate(GameManager.instance.wrongPrefab, transform).OnDestroyed(Res);
            });
            AudioManager.instance.Play(crashSound);
        }
    }

    void Res()
    {
        over = false;
        // Clears leftover drive tweens before the new run starts.
        DOTween.Kill("seq");
        StartCoroutine(CarMove());
    }

    void Success()
    {
        if (over) return;
        over = true;
        // Stops the drive and turn wherever they are.
        DOTween.Kill("seq");
        this.WaitAndDo(1f, () =>
        {
            Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
        });
    }
}
