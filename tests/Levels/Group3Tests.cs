using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Group3Tests : LevelTest
{
    static bool Wrong => GameObject.Find("WrongEffect(Clone)") != null;

    T Lv<T>(string code) where T : Component
    {
        Boot(code);
        return Add<T>("level");
    }

    /// <summary>Gives every empty GameObject, Sprite and component field an object of its own, named for the field.</summary>
    static T Fill<T>(T c) where T : Component
    {
        foreach (var f in typeof(T).GetFields())
        {
            if (f.GetValue(c) is Object o && o != null) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.transform));
            else if (f.FieldType == typeof(Sprite)) f.SetValue(c, Sprite(f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
            {
                var go = Obj(f.Name, c.transform, typeof(RectTransform));
                f.SetValue(c, go.GetComponent(f.FieldType) ?? go.AddComponent(f.FieldType));
            }
        }
        return c;
    }

    /// <summary>A draggable piece with a trigger emitter and a collider.</summary>
    static TriggerEmitter Piece(string name, float x, float y)
    {
        var t = UI<TriggerEmitter>(name, null, x, y);
        t.gameObject.AddComponent<DraggableItem>();
        t.gameObject.AddComponent<BoxCollider2D>();
        return t;
    }

    static BoxCollider2D Spot(string name, float x, float y, string tag = "Untagged")
    {
        var c = UI<BoxCollider2D>(name, null, x, y);
        c.isTrigger = true;
        c.gameObject.tag = tag;
        return c;
    }

    static Transform At(float x, float y) => UI<Transform>("at", null, x, y);

    static void DragTo(Component c, float x, float y, bool release = true, int finger = 0)
    {
        Pointer.Press(c.gameObject, c.transform.position, finger);
        Engine.Step();
        Pointer.Drag(new Vector2(x, y), finger);
        Engine.Step(3);
        if (release)
        {
            Pointer.Release(new Vector2(x, y), finger);
            Engine.Step();
        }
    }

    static void Swipe(Component c, float dx, float dy)
    {
        Pointer.Press(c.gameObject, new Vector2(500, 500));
        Engine.Step();
        Pointer.Drag(new Vector2(500 + dx, 500 + dy));
        Engine.Step(2);
        Pointer.Release(new Vector2(500 + dx, 500 + dy));
        Engine.Step();
    }

    static void Camera() => Obj("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";

    [Fact]
    public void Level160SnappingBothWheelsWins()
    {
        var l = Lv<Level160>("160");
        l.gameObject.AddComponent<AudioSource>();
        l.items = new DraggableItem[0];
        l.circle1 = Piece("c1", -300, 0);
        l.circle2 = Piece("c2", 300, 0);
        l.circle1Pos = At(-300, 0);
        l.circle2Pos = At(300, 0);
        Fill(l);
        Spot("t1", -300, 400, "Player");
        Spot("t2", 300, 400, "Player");
        Engine.Step();
        DragTo(l.circle1, -300, 400);
        DragTo(l.circle2, 300, 400);
        Assert.Equal(l.bebeHappy, l.bebe.sprite);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level162PushingAllPiecesOutPlaysAnimAndItsEventWins()
    {
        var l = Lv<Level162>("162");
        var anim = l.gameObject.AddComponent<Animator>();
        l.leftOutPos = -300;
        l.rightOutPos = 300;
        Fill(l);
        foreach (var rt in new[] { l.leftSmall, l.rightSmall, l.leftBig, l.rightBig })
            rt.gameObject.AddComponent<DraggableItem>();
        l.leftBig.GetComponent<DraggableItem>().enabled = l.rightBig.GetComponent<DraggableItem>().enabled = false;
        Engine.Step();
        DragTo(l.leftSmall, -400, 0);
        DragTo(l.rightSmall, 400, 0);
        DragTo(l.leftBig, -400, 0);
        DragTo(l.rightBig, 400, 0);
        Assert.Equal("anim", anim.currentState);
        l.Win();
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level163HoldingThePhoneUpsideDownWins()
    {
        var l = Fill(Lv<Level163>("163"));
        l.questionsMarks = new GameObject[0];
        Engine.Step();
        Input.deviceOrientation = DeviceOrientation.PortraitUpsideDown;
        Engine.Wait(6.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level163TurningBackEarlyResetsTheBlush()
    {
        var l = Fill(Lv<Level163>("163"));
        l.questionsMarks = new GameObject[0];
        Engine.Step();
        Input.deviceOrientation = DeviceOrientation.PortraitUpsideDown;
        Engine.Wait(1);
        Input.deviceOrientation = DeviceOrientation.Portrait;
        Engine.Wait(6);
        Assert.Equal(0, l.girlRedSad.color.a);
        Assert.False(Passed);
    }

    Level164 Scene164()
    {
        var l = Lv<Level164>("164");
        l.hamburger = UI<RectTransform>("ham", l.transform, 300, 0);
        l.brokoli = UI<RectTransform>("bro", l.transform, -300, 0);
        l.hamburger.gameObject.AddComponent<DraggableItem>();
        l.brokoli.gameObject.AddComponent<DraggableItem>();
        Fill(l);
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level164BroccoliIntoTheOpenMouthWins()
    {
        var l = Scene164();
        DragTo(l.hamburger, 60, 0, false);
        DragTo(l.brokoli, 10, 0, false, 1);
        Assert.Equal(l.timmyAngry, l.timmy.sprite);
        Engine.Wait(5);
        Assert.True(Passed);
    }

    [Fact]
    public void Level164FeedingTheBurgerIsWrong()
    {
        var l = Scene164();
        DragTo(l.hamburger, 10, 0, false);
        Assert.True(Wrong);
        Engine.Wait(5);
        Assert.False(Passed);
    }

    Level166 Scene166()
    {
        var l = Fill(Lv<Level166>("166"));
        l.cards = new List<Transform>();
        l.cardPlaces = new List<Transform>();
        for (int i = 0; i < 3; i++)
        {
            var card = Piece("card" + i, i * 200 - 200, 0);
            card.GetComponent<BoxCollider2D>().isTrigger = true;
            l.cards.Add(card.transform);
            l.cardPlaces.Add(At(i * 200 - 200, 0));
        }
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level166ReversingTheCardsWins()
    {
        var l = Scene166();
        DragTo(l.cards[0], 200, 0);
        Engine.Wait(1);
        Pointer.Click(l.battleButton.gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level166BattleInTheStartingOrderIsWrong()
    {
        var l = Scene166();
        Pointer.Click(l.battleButton.gameObject);
        Engine.Step();
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level167PressingEveryButtonWins()
    {
        var l = Lv<Level167>("167");
        l.btns = new ButtonExtended[3];
        for (int i = 0; i < 3; i++)
        {
            l.btns[i] = UI<ButtonExtended>("b" + i, l.transform, i * 200, 0);
            l.btns[i].gameObject.AddComponent<Image>();
            Obj("mark", l.btns[i].transform).SetActive(false);
        }
        Engine.Step();
        foreach (var b in l.btns) Pointer.Click(b.gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level169SwipingBothMouthCornersUpWins()
    {
        var l = Fill(Lv<Level169>("169"));
        Camera();
        Engine.Step();
        Swipe(l.mouthLeftBtn, 0, 200);
        Swipe(l.mouthRightBtn, 20, 200);
        Assert.Equal(-1.5f, l.mouthRight.localScale.y);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level170SwipingTheCurtainAsideWins()
    {
        var l = Fill(Lv<Level170>("170"));
        Camera();
        l.curtainWinRight.SetActive(false);
        Engine.Step();
        Swipe(l.mouthLeftBtn, 300, 0);
        Assert.True(l.curtainWinRight.activeSelf);
        Engine.Wait(5);
        Assert.True(Passed);
    }
}
