using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Group5Tests : LevelTest
{
    T Level<T>(string code) where T : Component
    {
        Boot(code);
        return Add<T>("Level");
    }

    static bool Wrong => Object.FindObjectsOfType<AutoDestroySelf>().Any(e => e.name.StartsWith("WrongEffect"));

    static T Item<T>(string name, Transform parent, float x, float y, bool drag = false, bool trigger = true) where T : Component
    {
        var c = UI<T>(name, parent, x, y);
        c.gameObject.AddComponent<BoxCollider2D>().isTrigger = trigger;
        if (drag) c.gameObject.AddComponent<DraggableItem>();
        return c;
    }

    static void DragTo(Component c, params Vector2[] path)
    {
        Pointer.Press(c.gameObject, c.transform.position);
        foreach (var p in path)
        {
            Pointer.Drag(p);
            Engine.Step(2);
        }
    }

    static void Swipe(Component c, Vector2 dir)
    {
        Vector2 p = c.transform.position;
        Pointer.Press(c.gameObject, p);
        Pointer.Drag(p + dir * 100);
        Pointer.Release(p + dir * 100);
        Engine.Step();
    }

    static T[] Many<T>(string name, Transform parent, int n, System.Func<int, Vector2> at = null) where T : Component
        => Enumerable.Range(0, n).Select(i => { var p = at?.Invoke(i) ?? Vector2.zero; return UI<T>(name + i, parent, p.x, p.y); }).ToArray();

    Level241 Scene241()
    {
        var l = Level<Level241>("241");
        l.submitarea = UI<DraggableItem>("panel", l.transform);
        l.inputField = UI<TextMeshProUGUI>("input", l.submitarea.transform);
        l.plusButton = UI<ButtonExtended>("plus", l.submitarea.transform);
        l.minusButton = UI<ButtonExtended>("minus", l.submitarea.transform);
        l.submitButton = UI<ButtonExtended>("submit", l.submitarea.transform);
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level241CountingToNineWins()
    {
        var l = Scene241();
        for (int i = 0; i < 9; i++) Pointer.Click(l.plusButton.gameObject);
        Pointer.Click(l.submitButton.gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level241WrongCountShowsWrong()
    {
        var l = Scene241();
        Pointer.Click(l.minusButton.gameObject);
        Pointer.Click(l.plusButton.gameObject);
        Pointer.Click(l.submitButton.gameObject);
        Engine.Step();
        Assert.Equal("1", l.inputField.text);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    Level243 Scene243()
    {
        var l = Level<Level243>("243");
        l.failSound = l.jumpSound = Clip();
        l.cat = UI<RectTransform>("cat", l.transform);
        l.btnJump = UI<Button>("jump", l.transform, 0, -300);
        l.cloud = Item<RectTransform>("cloud", l.transform, 300, 0, drag: true);
        l.failPosesT = Many<Transform>("fail", l.transform, 3, i => new Vector2(i * 50, -i * 50));
        l.winPosesT = Many<Transform>("win", l.transform, 4, i => new Vector2(i * 100, 100));
        l.cloudExpectedRanges = new Vector2(100, 200);
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level243CloudInRangeThenJumpWins()
    {
        var l = Scene243();
        DragTo(l.cloud, new Vector2(300, 150));
        Pointer.Release(new Vector2(300, 150));
        Pointer.Click(l.btnJump.gameObject);
        Engine.Wait(5.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level243JumpWithCloudLowFailsAndResets()
    {
        var l = Scene243();
        Pointer.Click(l.btnJump.gameObject);
        Engine.Wait(2.5f);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
        Assert.True(l.btnJump.interactable);
        Assert.Equal(Vector2.zero, ((RectTransform)l.cat).anchoredPosition);
    }

    Level244 Scene244()
    {
        var l = Level<Level244>("244");
        l.ses = Clip();
        l.napkinTE = Item<TriggerEmitter>("napkin", l.transform, 0, -500, drag: true);
        l.napkinTE.gameObject.AddComponent<Image>();
        l.microbes = Enumerable.Range(0, 6).Select(i => Item<RectTransform>("microbe", l.transform, 300 * i, 0)).ToArray();
        foreach (var m in l.microbes) m.tag = "Enemy";
        Item<RectTransform>("kid", l.transform, 0, 500).tag = "Player";
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level244WipingAllMicrobesThenKidWins()
    {
        var l = Scene244();
        DragTo(l.napkinTE, l.microbes.Select(m => (Vector2)m.position).Append(new Vector2(0, 500)).ToArray());
        Engine.Wait(4f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level244LettingGoEarlyResetsNapkin()
    {
        var l = Scene244();
        DragTo(l.napkinTE, l.microbes[0].position, l.microbes[1].position);
        Assert.Equal(2, l.count);
        Pointer.Release(l.microbes[1].position);
        Engine.Wait(1f);
        Assert.Equal(0, l.count);
        Assert.Equal(new Vector2(0, -500), ((RectTransform)l.napkinTE.transform).anchoredPosition);
        Assert.Equal(1f, l.microbes[0].localScale.x, 3);
    }

    [Fact]
    public void Level245KeyOpensOnlyTheGrownHouse()
    {
        var l = Level<Level245>("245");
        l.ses = Clip();
        l.key = Item<TriggerEmitter>("key", l.transform, 0, -400, drag: true);
        l.house = Item<RectTransform>("house", l.transform, 0, 0, trigger: false).GetComponent<BoxCollider2D>();
        l.house.transform.localScale = Vector3.one * 0.5f;
        Engine.Step();
        DragTo(l.key, Vector2.zero);
        Engine.Wait(4f);
        Assert.False(Passed);
        l.house.transform.localScale = Vector3.one;
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level246OpeningWindowAndClocheFliesAndWins()
    {
        var l = Level<Level246>("246");
        var anim = l.gameObject.AddComponent<Animator>();
        l.clocheSound = l.openWindowSound = l.flySound = l.eatSound = Clip();
        l.window = UI<ButtonExtended>("window", l.transform, 300, 300);
        l.window.gameObject.AddComponent<Image>();
        l.cloche = UI<SwipeableItem>("cloche", l.transform);
        l.clocheEndPos = UI<Transform>("end", l.transform, 200, 0);
        Engine.Step();
        Swipe(l.cloche, Vector2.right);
        Pointer.Click(l.window.gameObject);
        Engine.Wait(1.5f);
        Assert.Equal("anim", anim.currentState);
        l.PlayEatSound();
        l.Win();
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level247ThreeLikeFruitsInEachBowlWins()
    {
        var l = Level<Level247>("247");
        l.bowls = new[] { Item<TriggerEmitter>("bowl0", l.transform, 0, 0), Item<TriggerEmitter>("bowl1", l.transform, 400, 0) };
        Engine.Step();
        for (int i = 0; i < 6; i++)
        {
            var fruit = Item<RectTransform>(i < 3 ? "apple" : "pear", l.transform, 200 * i, -500, drag: true, trigger: false);
            DragTo(fruit, l.bowls[i / 3].transform.position);
            Pointer.Release(l.bowls[i / 3].transform.position);
        }
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level248PressingEveryButtonWins()
    {
        var l = Level<Level248>("248");
        l.btns = Many<ButtonExtended>("btn", l.transform, 3, i => new Vector2(i * 200, 0));
        foreach (var b in l.btns) b.gameObject.AddComponent<Image>();
        l.squirrel = l.btns[2].gameObject;
        l.squirrel.SetActive(false);
        l.nut = Item<TriggerEmitter>("nut", l.transform, 0, 400);
        var stick = Item<RectTransform>("stick", l.transform, 0, -400, drag: true);
        Engine.Step();
        Pointer.Click(l.btns[0].gameObject);
        Pointer.Click(l.btns[1].gameObject);
        DragTo(stick, new Vector2(0, 400));
        Pointer.Release(new Vector2(0, 400));
        Pointer.Click(l.btns[2].gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }
}
