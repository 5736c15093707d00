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
        new GameObject("IsAdReady").AddComponent<IsAdReady>();
        RegisterPrefabs();

        var game = new GameObject("GameManager");
        game.SetActive(false);
        var gameManager = game.AddComponent<GameManager>();
        gameManager.correctPrefab = correct;
        gameManager.wrongPrefab = wrong;
        gameManager.soundMixer = new AudioMixerGroup();
        game.SetActive(true);
        return gameManager;
    }

    /// <summary>
    /// The prefabs that the code loads from Resources: the native-ad canvas that comes with the
    /// gift panel, the native-ad slot, and the exit dialog with its Yes, No and Close buttons.
    /// </summary>
    static void RegisterPrefabs()
    {
        var canvasYuans = Engine.NewPrefab("CanvasYuans");
        canvasYuans.AddComponent<RectTransform>();
        canvasYuans.AddComponent<Canvas>();
        canvasYuans.AddComponent<YuansRect>();
        Resources.Register("CanvasYuans", canvasYuans);

        var yuans = Engine.NewPrefab("yuans");
        yuans.AddComponent<RectTransform>();
        Resources.Register("yuans", yuans);

        var exitPanel = Engine.NewPrefab("ExitPanel");
        exitPanel.AddComponent<RectTransform>();
        exitPanel.AddComponent<Canvas>();
        var ui = exitPanel.AddComponent<ExitPanelUI>();
        foreach (var name in new[] { "Yes", "No", "Close" })
        {
            var button = new GameObject(name, typeof(RectTransform));
            button.transform.SetParent(exitPanel.transform, false);
            button.AddComponent<Button>();
            var call = button.AddComponent<ButtonCall>();
            call.target = ui;
            call.method = "Btn_" + name;
        }
        Resources.Register("ExitPanel", exitPanel);
    }
}

/// <summary>
/// A button's call set in the editor (a persistent onClick listener, which the prefab keeps): a tap
/// calls the method on the target.
/// </summary>
public class ButtonCall : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => Engine.Send(target, method));
    }
}
