using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Group2Tests : LevelTest
{
    static bool Wrong => GameObject.Find("WrongEffect(Clone)") != null;

    static T[] Many<T>(int n, string name, Transform parent) where T : Component
        => Enumerable.Range(0, n).Select(i => UI<T>(name + i, parent, i * 100, 0)).ToArray();

    static GameObject Box(string name, float x, float y, string tag = "Untagged", Transform parent = null)
    {
        var go = Obj(name, parent, typeof(BoxCollider2D));
        go.transform.position = new Vector3(x, y, 0);
        go.tag = tag;
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    static TriggerEmitter Piece(string name, float x, float y, Transform parent = null, bool drag = true)
    {
        var go = Box(name, x, y, parent: parent);
        if (drag) go.AddComponent<DraggableItem>();
        Obj("child", go.transform);
        return go.AddComponent<TriggerEmitter>();
    }

    static void DragTo(Component c, float x, float y, bool release = true)
    {
        Pointer.Press(c.gameObject, c.transform.position);
        Pointer.Drag(new Vector2(x, y));
        Engine.Step(3);
        if (release) Pointer.Release(new Vector2(x, y));
        Engine.Step();
    }

    static void Orient(DeviceOrientation o)
    {
        Input.deviceOrientation = o;
        Engine.Step(2);
    }

    Level79 Build79()
    {
        Boot("79");
        var level = Add<Level79>("Level79", Obj("Canvas").transform);
        level.questionField = UI<TextMeshProUGUI>("question", level.transform);
        level.buttons = Many<Button>(9, "b", level.transform);
        level.stages = new[] { Obj("s0", level.transform), Obj("s1", level.transform), Obj("s2", level.transform) };
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level79ThreeRightAnswersWin()
    {
        var level = Build79();
        foreach (var i in new[] { 0, 5, 6 }) Pointer.Click(level.buttons[i].gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level79WrongAnswerRestartsQuiz()
    {
        var level = Build79();
        Pointer.Click(level.buttons[0].gameObject);
        Pointer.Click(level.buttons[3].gameObject);
        Assert.True(Wrong);
        Assert.False(level.stages[1].activeSelf);
        Assert.Equal("custom1_79", level.questionField.text);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    Level80_new Build80New()
    {
        Boot("80");
        var level = Add<Level80_new>("Level80_new");
        level.sticks = Many<ButtonExtended>(15, "stick", level.transform);
        Engine.Step();
        return level;
    }

    void Slide(Level80_new level, params int[] sticks)
    {
        Pointer.Press(null, Vector2.zero);
        foreach (var i in sticks) Pointer.Drag(level.sticks[i].gameObject, new Vector2(i * 100, 0));
        Pointer.Release(null);
    }

    [Fact]
    public void Level80NewRemovingTheRightSticksWins()
    {
        var level = Build80New();
        Slide(level, 1, 2, 4, 9, 10, 11);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level80NewWrongSticksAreRestored()
    {
        var level = Build80New();
        Slide(level, 0, 1, 2, 3, 4, 5);
        Assert.True(Wrong);
        Assert.True(level.sticks.All(s => s.gameObject.activeSelf));
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    Level82 Build82()
    {
        Boot("82");
        var level = Add<Level82>("Level82");
        level.buttons = Many<Button>(6, "b", level.transform);
        level.numbers = Many<Transform>(6, "n", level.transform);
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level82TappingLastToFirstWins()
    {
        var level = Build82();
        for (int i = 5; i >= 0; i--) Pointer.Click(level.buttons[i].gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level82OtherOrderShowsWrong()
    {
        var level = Build82();
        for (int i = 0; i < 6; i++) Pointer.Click(level.buttons[i].gameObject);
        Assert.True(Wrong);
        Assert.False(level.numbers[0].gameObject.activeSelf);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level88DraggingTheZeroLeavesOneTap()
    {
        Boot("88");
        var level = Add<Level88>("Level88");
        level.btn = UI<Button>("btn", level.transform);
        level.zero = UI<DraggableItem>("zero", level.transform, 200, 0);
        Engine.Step();
        Pointer.Click(level.btn.gameObject);
        DragTo(level.zero, 300, 100);
        Pointer.Click(level.btn.gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    Level132 Build132()
    {
        Boot("132");
        var level = Add<Level132>("Level132");
        var b = Many<Button>(5, "b", level.transform);
        (level.elma, level.kiraz, level.muz, level.uzum, level.submit) = (b[0], b[1], b[2], b[3], b[4]);
        level.numbers = Many<Transform>(4, "n", level.transform);
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level132FruitsInOrderWin()
    {
        var level = Build132();
        foreach (var b in new[] { level.elma, level.kiraz, level.muz, level.uzum, level.submit }) Pointer.Click(b.gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level132WrongOrderShowsWrong()
    {
        var level = Build132();
        foreach (var b in new[] { level.kiraz, level.elma, level.muz, level.uzum, level.submit }) Pointer.Click(b.gameObject);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    Level136 Build136()
    {
        Boot("136");
        var level = Add<Level136>("Level136");
        level.buttons = Many<Button>(8, "b", level.transform);
        level.clear = UI<Button>("clear", level.transform, 0, 200);
        level.submit = UI<Button>("submit", level.transform, 100, 200);
        level.inputField = UI<TextMeshProUGUI>("input", level.transform, 0, 400);
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level136EnteringGWins()
    {
        var level = Build136();
        Pointer.Click(level.buttons[6].gameObject);
        Assert.Equal("G", level.inputField.text);
        Pointer.Click(level.submit.gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level136WrongLetterShowsWrong()
    {
        var level = Build136();
        Pointer.Click(level.buttons[4].gameObject);
        Pointer.Click(level.submit.gameObject);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    Level137 Build137()
    {
        Boot("137");
        var level = Add<Level137>("Level137");
        level.canvas = UI<RectTransform>("Canvas", level.transform);
        level.canvas.sizeDelta = new Vector2(1080, 1920);
        level.canvasUI = level.canvas;
        level.btn = UI<ButtonExtended>("btn", level.canvas, 0, 500);
        level.car1 = UI<RectTransform>("car1", level.canvas, 0, 0);
        level.car2 = UI<RectTransform>("car2", level.canvas, 0, 100);
        level.car3 = UI<RectTransform>("car3", level.canvas, 0, 200);
        foreach (var car in new[] { level.car1, level.car2, level.car3 }) car.gameObject.AddComponent<ButtonExtended>();
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level137PressingTheButtonWins()
    {
        var level = Build137();
        Pointer.Click(level.btn.gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level137PressingACarShowsWrong()
    {
        var level = Build137();
        Pointer.Click(level.car2.gameObject);
        Assert.Equal(level.car2, GameObject.Find("WrongEffect(Clone)").transform.parent);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level141TurningToLandscapeLeftWins()
    {
        Boot("141");
        Add<Level141>("Level141");
        Engine.Step(5);
        Orient(DeviceOrientation.LandscapeLeft);
        Engine.Wait(4f);
        Assert.True(Passed);
    }
}
