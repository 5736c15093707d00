using System.Collections.Generic;
using System.IO;
using Obdatec;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives on the boot scene and is kept across scenes: progress, coins, the level list, opening
/// levels and the one report of a win. Progress is kept in PlayerPrefs.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    /// <summary>
    /// The phone's orientation, read from Input each frame.
    /// </summary>
    public static DeviceOrientation orientation;

    public AutoDestroySelf correctPrefab;
    public AutoDestroySelf wrongPrefab;
    public AudioMixerGroup soundMixer;

    /// <summary>
    /// After this many passed levels (past the first two) the bonus screen comes before the next level.
    /// </summary>
    public int bonusEveryLevels = 5;

    public int bonusCounter;

    public UnityEvent<string> DataChangedEvent = new UnityEvent<string>();

    /// <summary>
    /// Every level in order, then the bonus and the rate screens.
    /// </summary>
    public List<LevelData> currentLanguageLevelList;

    /// <summary>
    /// The level's number in the picker, from 1.
    /// </summary>
    public int currentLevel;

    bool currentLevelPassed;

    public string currentLevelLocal
    {
        get { return currentLanguageLevelList[currentLevel - 1].codeName; }
    }

    int LevelCount
    {
        get { return currentLanguageLevelList.Count - 2; }
    }

    public int lastUnlockedLevel
    {
        get { return PlayerPrefs.GetInt("last_unlocked_level", 1); }
        set { PlayerPrefs.SetInt("last_unlocked_level", value); }
    }

    public int coins
    {
        get { return PlayerPrefs.GetInt("coins", 0); }
        set
        {
            PlayerPrefs.SetInt("coins", value);
            DataChangedEvent.Invoke("coins");
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        // A new opening begins when its scene has loaded: reports made before then (the rest of
        // the frame that passed the level) still belong to the level that was passed.
        SceneManager.sceneLoaded += (scene, mode) => currentLevelPassed = false;
        currentLanguageLevelList = LoadLevelList();
        orientation = Input.deviceOrientation;
        ADManager.Instance.init();
        CoreManager.Instance.init();
        PayManager.Instance.init();
        TjManager.Instance.init();
        ToolManager.Instance.init();
        XyxManager.Instance.init();
    }

    static List<LevelData> LoadLevelList()
    {
        var list = new List<LevelData>();
        foreach (var line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "levels.txt")))
        {
            var parts = line.Split('\t');
            if (parts.Length != 2)
                continue;
            var data = ScriptableObject.CreateInstance<LevelData>();
            data.codeName = parts[0];
            data.scene = new SceneReference(parts[1]);
            list.Add(data);
        }
        return list;
    }

    void Start()
    {
        NotificationController.SetNotification();
        OpenLevel(Mathf.Clamp(PlayerPrefs.GetInt("current_level", 1), 1, LevelCount));
    }

    void Update()
    {
        orientation = Input.deviceOrientation;
    }

    public void OpenLevel(int level)
    {
        var data = currentLanguageLevelList[level - 1];
        currentLevel = level;
        PlayerPrefs.SetInt("current_level", level);
        GameTJ.Level_Enter(level, false);
        LoadScene(data);
    }

    void LoadScene(LevelData data)
    {
        SceneManager.LoadScene(data.scene);
    }

    /// <summary>
    /// The one report of a win; a second report from the same opening of a level is ignored.
    /// </summary>
    public void LevelPassed()
    {
        if (currentLevelPassed)
            return;
        currentLevelPassed = true;

        int passed = currentLevel;
        if (passed >= lastUnlockedLevel)
            lastUnlockedLevel = Mathf.Min(passed + 1, LevelCount);
        GameTJ.Level_Succ();

        if (passed >= LevelCount)
        {
            PlayerPrefs.SetInt("game_completed", 1);
            return;
        }
        if (passed > 2)
            bonusCounter++;
        if (passed == RemoteConfigController.GetRateAfterLevel())
        {
            LoadScene(currentLanguageLevelList[LevelCount + 1]);
            return;
        }
        if (bonusCounter >= bonusEveryLevels)
        {
            bonusCounter = 0;
            LoadScene(currentLanguageLevelList[LevelCount]);
            return;
        }
        OpenLevel(passed + 1);
    }

    public bool IsLevelSkipped(int level)
    {
        return PlayerPrefs.GetInt("level_skipped_" + level, 0) == 1;
    }

    /// <summary>
    /// A rewarded ad on the bonus screen succeeded: the screen reveals the chosen pack.
    /// </summary>
    public void ShowRewarded()
    {
        if (BonusPanel.instance != null)
            BonusPanel.instance.AdWatched();
    }

    /// <summary>
    /// After the delay, shows the correct effect under parent and passes the level when it is gone.
    /// </summary>
    public static void WinGame(Transform parent, float delay = 0f)
    {
        instance.WaitAndDo(delay, () =>
        {
            if (parent != null)
                Instantiate(instance.correctPrefab, parent).WinOnDestroyed();
        });
    }
}
