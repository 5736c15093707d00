using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh world and empty PlayerPrefs.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // The game's own statics, which a new run of the app starts without.
        ExitGameManager.isExistExitPanel = false;
        ExitGameManager.isExistExit = false;
        Strings.curLang = Strings.Language.EN;
    }
}
