/*
 * Runs a two-step match puzzle. Swiping the box opens it and reveals kibrit. Kibrit lights when it
 * touches a Player-tagged collider. Once lit, touching an Enemy-tagged collider plays the
 * animation and sound and wins after three seconds. The swipe is tracked in viewport coordinates,
 * saved on press and compared each frame while held.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level81_other : MonoBehaviour {
    public AudioClip fareSound, kibritCakmaSound, kutuAcmaSound, topPatlamaSound;
    public TriggerEmitter kibrit;
    public Sprite kibritBurning;
    public ButtonExtended kibirtKutusu;
    public Image bg;
    public Sprite kibritKutusuOpen;

    private Vector2 kibritKutusuStartVec = Vector2.zero;
    private bool kibirtKutusuHolding = false;
    /// <summary>
    /// Set when the box opens, so Update stops checking the swipe.
    /// </summary>
    private bool over = false;
    private bool isKibritBurning = false;
    public Dictionary<string, AudioSource> sounds = new Dictionary<string, AudioSource>();

    /// <summary>
    /// Offset from the press point in viewport units, where 1 spans the whole screen.
    /// </summary>
    private Vector2 kiritKutusuVec => (Vector2)Camera.main.ScreenToViewportPoint(Input.mousePosition) - kibritKutusuStartVec;

    /// <summary>
    /// Keeps one AudioSource per clip name, added to this object the first time that name is
    /// played. Stopping before playing restarts a clip that is still sounding instead of layering
    /// it.
    /// </summary>
    void PlayOneShotSound(AudioClip sound) {
        if (!sounds.ContainsKey(sound.name)) {
            sounds.Add(sound.name, gameObject.AddComponent<AudioSource>());
        }
        var source = sounds[sound.name];
        source.clip = sound;
        source.outputAudioMixerGroup = GameManager.instance.soundMixer;
        source.Stop();
        source.Play();
    }

    public void PlayFareDusme() {
        PlayOneShotSound(fareSound);
    }

    private void Start() {
        kibirtKutusu.onPress.AddListener(() => {
            kibirtKutusuHolding = true;
            kibritKutusuStartVec = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        });
        kibirtKutusu.onRelease.AddListener(() => {
            kibirtKutusuHolding = false;
        });
        kibrit.OnTriggerEnter2d.AddListener(coll => {
            if (coll.CompareTag("Player")) {
                PlayOneShotSound(kibritCakmaSound);
                kibrit.GetComponent<Image>().sprite = kibritBurning;
                kibrit.GetComponent<Image>().SetNativeSize();
                isKibritBurning = true;
            } else if (coll.CompareTag("Enemy") && isKibritBurning) {
                kibrit.enabled = false;
                kibrit.GetComponent<Collider2D>().enabled = false;
                GetComponent<Animator>().Play("anim");
                PlayOneShotSound(topPatlamaSound);
                this.WaitAndDo(3.0f, () => {
                    Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                });
            }
        });
    }

    private void Update() {
        if (!over) {
            if (kibirtKutusuHolding) {
                // Atan2 with x first gives the angle from straight up, negative toward the left. A
                // pure left drag of 0.1 gives -90 degrees and a length of 0.1, which passes the
                // angle window and the 0.07 minimum.
                float angle = Mathf.Atan2(kiritKutusuVec.x, kiritKutusuVec.y) * Mathf.Rad2Deg;
                float mag = kiritKutusuVec.magnitude;
                if (angle < -45 && angle > -132 && mag > 0.07f) {
                    over = true;
                    kibirtKutusu.gameObject.SetActive(false);
                    PlayOneShotSound(kutuAcmaSound);
                    bg.sprite = kibritKutusuOpen;
                    kibrit.gameObject.SetActive(true);
                }
            }
        }
    }
}
