/*
 * Runs a remote-control puzzle. Each press flips the TV sprite between two channels, and only a
 * press while the sports sprite is showing switches to the children's channel and starts the win
 * sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level290 : MonoBehaviour
{
    public AudioClip babyLaughSound, ses1, ses2;
    public GameObject babyCry, babyHappy;
    public Sprite sportChannelSPrite, childChannelSPrite;
    public Image tv;
    public ButtonExtended remote;
    void Start()
    {
        remote.onPress.AddListener(() => 
        {
            if(tv.sprite == sportChannelSPrite)
            {
                ses2.Play();
                // Disabling the remote makes the winning press final. Half a second later this
                // object's AudioSource stops and the baby swaps to happy, and the win prefab
                // follows one second after that.
                remote.interactable = false;
                tv.sprite = childChannelSPrite;
                this.WaitAndDo(.5f, ()=>
                {
                    GetComponent<AudioSource>().Stop();
                    babyCry.ReplaceWith(babyHappy);
                    babyLaughSound.Play();

                    this.WaitAndDo(1f, ()=>
                    {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                });
            }else
            {
                tv.sprite = sportChannelSPrite;
                ses1.Play();
            }
        });
    }
}
