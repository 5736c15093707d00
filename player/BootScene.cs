// The boot scene, built in code as the Unity player would load it: the game's persistent objects
// with placeholder prefabs and clips (the art and sound assets are not part of this project).
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class BootScene
{
    public static GameManager Build()
    {
        var correct = Engine.NewPrefab("CorrectEffect").AddComponent<AutoDestroySelf>();
        var wrong = Engine.NewPrefab("WrongEffect").AddComponent<AutoDestroySelf>();

        var audio = new GameObject("AudioManager");
        audio.SetActive(false);
        var audioManager = audio.AddComponent<AudioManager>();
        audioManager.masterMixer = new AudioMixer();
        audioManager.music = AudioClip.Create("music", 44100 * 60, 1, 44100, false);
        foreach (var field in typeof(AudioManager).GetFields())
            if (field.FieldType == typeof(AudioClip) && field.GetValue(audioManager) == null)
                field.SetValue(audioManager, AudioClip.Create(field.Name, 22050, 1, 44100, false));
        audio.SetActive(true);

        new GameObject("ExitGameManager").AddComponent<ExitGameManager>();
        var exitPanel = Engine.NewPrefab("ExitPanel");
        exitPanel.AddComponent<ExitPanelUI>();
        foreach (var name in new[] { "ExitYes", "ExitNo", "ExitClose" })
        {
            var button = new GameObject(name);
            button.transform.SetParent(exitPanel.transform, false);
            button.AddComponent<Button>();
        }
        exitPanel.AddComponent<ExitPanelButtons>();
        Resources.Register("ExitPanel", exitPanel);

        var game = new GameObject("GameManager");
        game.SetActive(false);
        var gameManager = game.AddComponent<GameManager>();
        gameManager.correctPrefab = correct;
        gameManager.wrongPrefab = wrong;
        gameManager.soundMixer = new AudioMixerGroup();
        game.SetActive(true);
        return gameManager;
    }
}

/// <summary>
/// The ExitPanel prefab's button wiring, which Unity keeps in the prefab as persistent onClick calls.
/// </summary>
public class ExitPanelButtons : MonoBehaviour
{
    void Awake()
    {
        var panel = GetComponent<ExitPanelUI>();
        transform.Find("ExitYes").GetComponent<Button>().onClick.AddListener(panel.Btn_Yes);
        transform.Find("ExitNo").GetComponent<Button>().onClick.AddListener(panel.Btn_No);
        transform.Find("ExitClose").GetComponent<Button>().onClick.AddListener(panel.Btn_Close);
    }
}
