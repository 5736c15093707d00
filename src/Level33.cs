/*
 * Opens the door when the device turns to landscape left, and until then a cat meows every three
 * seconds. Start adds a separate AudioSource, routed to the game's sound mixer, for the meow.
 * Update polls the orientation and, one time only, opens the door, enables its collider and stops
 * the meow.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level33 : MonoBehaviour
{
    public Image door, kedi;
    public Sprite kediSmile, doorOpen;
    public AudioClip miyav;

    AudioSource miyavSource;

    bool opened = false;

    void Start()
    {
        miyavSource = gameObject.AddComponent<AudioSource>();
        miyavSource.playOnAwake = false;
        miyavSource.outputAudioMixerGroup = GameManager.instance.soundMixer;
        miyavSource.clip = miyav;
        StartCoroutine(Miyavla());
    }

    void Update()
    {
        if (opened) return;
        if (GameManager.orientation == DeviceOrientation.LandscapeLeft)
        {
            GetComponent<AudioSource>().Play();
            opened = true;
            door.sprite = doorOpen;
            door.GetComponent<BoxCollider2D>().enabled = true;
            kedi.sprite = kediSmile;
            miyavSource.Stop();
        }
    }
    /// <summary>
    /// Returns the quaternion with its z and w negated.
    /// </summary>
    private static Quaternion GyroToUnity(Quaternion q)
    {
        return new Quaternion(q.x, q.y, -q.z, -q.w);
    }

    System.Collections.IEnumerator Miyavla()
    {
        // Checked after each three-second wait, so the loop ends at the first check after the door
        // opens.
        while (!opened)
        {
            miyavSource.Play();
            yield return new WaitForSeconds(3);
        }
    }
}
