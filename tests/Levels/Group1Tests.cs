using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Group1Tests : LevelTest
{
    [Fact]
    public void Level3CountingToTheAnswerWins()
    {
        Boot("3");
        var level = Add<Level3>("Level3");
        level.inputField = UI<TextMeshProUGUI>("input", level.transform);
        level.plusButton = UI<Button>("plus", level.transform);
        level.minusButton = UI<Button>("minus", level.transform);
        level.submitButton = UI<Button>("submit", level.transform);
        level.explainStuff = Obj("explain", level.transform);
        level.explainStuff.SetActive(false);
        Engine.Step();
        for (int i = 0; i < 8; i++) Pointer.Click(level.plusButton.gameObject);
        Assert.Equal("8", level.inputField.text);
        Pointer.Click(level.submitButton.gameObject);
        Engine.Wait(4.5f);
        Assert.True(Passed);
        Assert.Equal(2, game.currentLevel);
    }
}
