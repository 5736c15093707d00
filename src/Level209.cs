/*
 * Tapping the lid plays a sound and hides the lid. When the donut's trigger fires, the sad face is
 * swapped for the happy one, the donut is hidden, and the success marker appears 1.5 seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level209 : MonoBehaviour
{
    public AudioClip openSound;
    public Button kapak;
    public TriggerEmitter donut;
    public GameObject sad, happy;

    // Start is called before the first frame update
    void Start()
    {
        kapak.onClick.AddListener(() =>
        {
            AudioManager.instance.Play(openSound);
            kapak.gameObject.SetActive(false);
        });

        donut.OnTriggerEnter2d.AddListener(coll =>
        {
            sad.SetActive(false);
            happy.SetActive(true);
            // Because the donut is turned off, it cannot fire its trigger again and start a second
            // win.
            donut.gameObject.SetActive(false);
            this.WaitAndDo(1.5f, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        });
    }
}
