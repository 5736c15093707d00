/*
 * Drives GameManager through the boot scene. Each test seeds PlayerPrefs, builds the boot scene
 * and steps one frame so the game reads its saved state. It then calls the level, win, coin and
 * orientation entry points and checks the active scene, the saved prefs and the counters. The last
 * test runs Program.Main on scripted console input and reads what it prints.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameManagerTests : LevelTest
{
    /// <summary>
    /// current_level is written before the build so that the game opens that level on its first
    /// frame, and Engine.Step runs that frame.
    /// </summary>
    GameManager Start(int currentLevel = 1)
    {
        PlayerPrefs.SetInt("current_level", currentLevel);
        game = BootScene.Build();
        Engine.Step();
        return game;
    }

    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void TheStartOpensTheSavedLevelAndOpeningALevelLoadsItsScene()
    {
        Start(4);
        Assert.Equal(4, game.currentLevel);
        // Scene names follow the level's local name, not its index: level 4 opens Level12 and
        // level 6 opens Level16.
        Assert.Equal("Level12", Scene);
        game.OpenLevel(6);
        Engine.Step();
        Assert.Equal("Level16", Scene);
        Assert.Equal("16", game.currentLevelLocal);
        Assert.Equal(6, PlayerPrefs.GetInt("current_level"));
    }

    [Fact]
    public void PassingALevelUnlocksTheNextOpensItAndSaves()
    {
        Start();
        game.LevelPassed();
        Engine.Step();
        Assert.Equal(2, game.lastUnlockedLevel);
        Assert.Equal(2, game.currentLevel);
        Assert.Equal("Level4", Scene);
        // Passing a level also writes the prefs to PlayerPrefs.txt, one tab-separated key and
        // value per entry.
        Assert.Contains("last_unlocked_level\t2", System.IO.File.ReadAllText("PlayerPrefs.txt"));
    }

    [Fact]
    public void TwoWinsFromOneOpeningOfALevelCountOnce()
    {
        Start(3);
        game.lastUnlockedLevel = 3;
        var scene = Obj("Level8");
        GameManager.WinGame(scene.transform);
        // A second win from the same opening must not unlock another level, so after 3.5 s only
        // the step from 3 to 4 counts. A direct LevelPassed still moves on to 5.
        GameManager.WinGame(scene.transform);
        Engine.Wait(3.5f);
        Assert.Equal(4, game.lastUnlockedLevel);
        Assert.Equal(4, game.currentLevel);
        game.LevelPassed();
        Assert.Equal(5, game.lastUnlockedLevel);
    }

    [Fact]
    public void WinGameShowsTheCorrectEffectAfterItsDelayAndPassesWhenItIsGone()
    {
        Start();
        var scene = Obj("Level3");
        GameManager.WinGame(scene.transform, 1f);
        Engine.Wait(0.9f);
        Assert.Equal(0, scene.transform.childCount);
        // With a 1 s delay nothing is under the scene at 0.9 s and the effect is there by 1.1 s.
        // The level passes only once the effect is gone, about 3 s later.
        Engine.Wait(0.2f);
        Assert.NotNull(scene.GetComponentInChildren<AutoDestroySelf>());
        Assert.Equal(1, game.lastUnlockedLevel);
        Engine.Wait(3f);
        Assert.Equal(2, game.lastUnlockedLevel);
    }

    [Fact]
    public void ChangingCoinsRaisesCoins()
    {
        Start();
        string changed = null;
        game.DataChangedEvent.AddListener(what => changed = what);
        // Setting coins raises DataChangedEvent with the name "coins" and saves the new total.
        game.coins += 25;
        Assert.Equal("coins", changed);
        Assert.Equal(25, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void ALevelReadsAsSkippedOnceTheSkipPanelMarksIt()
    {
        Start();
        Assert.False(game.IsLevelSkipped(5));
        PlayerPrefs.SetInt("level_skipped_5", 1);
        Assert.True(game.IsLevelSkipped(5));
        Assert.False(game.IsLevelSkipped(4));
    }

    [Fact]
    public void OrientationFollowsThePhone()
    {
        Start();
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Engine.Step();
        Assert.Equal(DeviceOrientation.LandscapeLeft, GameManager.orientation);
    }

    [Fact]
    public void TheRateScreenComesAfterItsLevelAndTheBonusScreenAfterItsCount()
    {
        int rate = RemoteConfigController.GetRateAfterLevel();
        Start(rate);
        game.LevelPassed();
        Assert.Equal("Rate", Scene);
        Assert.Equal(rate, game.currentLevel);
        Assert.Equal(1, game.bonusCounter);

        game.OpenLevel(3);
        // After the Rate pass the counter is 1. This loop adds bonusEveryLevels − 2 more passes,
        // which leaves it one short, so the next pass opens Bonus and resets the counter to 0.
        for (int i = 2; i < game.bonusEveryLevels; i++)
            game.LevelPassed();
        Assert.Equal("Level" + game.currentLevelLocal, Scene);
        game.LevelPassed();
        Assert.Equal("Bonus", Scene);
        Assert.Equal(0, game.bonusCounter);
    }

    [Fact]
    public void StringsGiveTheCurrentLanguageThenEnglishThenTheKey()
    {
        try
        {
            Strings.curLang = Strings.Language.TR;
            Assert.Equal("Seviye {0}", Strings.cur["level_title"]);
            Assert.Equal("Loading...", Strings.cur["shop_loading"]);
            Assert.Equal("no_such_text", Strings.cur["no_such_text"]);
            var field = UI<TextMeshProUGUI>("title");
            Strings.SetText(field, "Seviye 3");
            Assert.Equal("Seviye 3", field.text);
        }
        finally
        {
            Strings.curLang = Strings.Language.EN;
        }
    }

    [Fact]
    public void ThePlayerStartsTheGameAndRunsTheTypedCommands()
    {
        var output = new StringWriter();
        var (stdin, stdout) = (Console.In, Console.Out);
        // Each line is one command. quit ends the run, so the list after it never prints. The
        // finally restores the console even if Main throws.
        Console.SetIn(new StringReader("back\nlist\ntap No\ntilt LandscapeLeft\nwait soon\nquit\nlist\n"));
        Console.SetOut(output);
        try { Program.Main(); }
        finally { Console.SetIn(stdin); Console.SetOut(stdout); }
        var text = output.ToString();
        Assert.DoesNotContain("Exception", text);
        Assert.Contains("scene Level3: ", text);
        Assert.Contains("ExitPanel(Clone)", text);
        Assert.False(ExitGameManager.isExistExitPanel);
        Assert.Equal(DeviceOrientation.LandscapeLeft, GameManager.orientation);
        // The number of pieces from splitting on "scene ", minus one, shows that the scene line
        // was printed exactly once.
        Assert.Equal(1, text.Split("scene ").Length - 1);
    }
}
