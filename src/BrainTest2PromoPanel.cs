using UnityEngine;
using Obdatec;
public class BrainTest2PromoPanel : MonoBehaviour
{
    public ButtonExtended btn;
    void Awake()
    {
        btn.onPress.AddListener(delegate ()
        {
            AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
            Application.OpenURL("market://details?id=com.example.braintest");
        });
    }
}
