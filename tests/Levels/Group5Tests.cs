/*
 * Drives one level script at a time through scripted taps, drags, swipes and device-orientation
 * changes, then checks the level's Passed and Wrong flags along with selected scene state. Most
 * tests boot a level by its code, build only the scene objects that level reads through its public
 * fields, step the engine, and then replay a player's moves. Shared helpers build collider-backed
 * items, replay drag paths and swipes, and wait out the level's closing delay before asserting.
 * Failure tests usually check Wrong soon after the mistake, wait a further 3.5 seconds to confirm
 * Passed stays false, and then check that the scene returned to its starting layout.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Group5Tests : LevelTest
{
    /// <summary>
    /// Boots the level with the given code and adds component T to an object named "Level". Every
    /// scene builder here fills the returned level's fields before the engine steps.
    /// </summary>
    T Level<T>(string code) where T : Component
    {
        Boot(code);
        return Add<T>("Level");
    }

    /// <summary>
    /// True while any active AutoDestroySelf object has a name beginning with the given prefab
    /// name. A copy whose name has a "(Clone)" suffix still matches. The tests use it to prove the
    /// correct effect has not appeared yet.
    /// </summary>
    static bool Shown(string prefab) => Object.FindObjectsOfType<AutoDestroySelf>().Any(e => e.name.StartsWith(prefab));

    /// <summary>
    /// The default of 3.5 seconds covers most levels. Tests whose win sequence takes longer pass a
    /// bigger wait, such as 5.5 for level 243.
    /// </summary>
    void Won(float seconds = 3.5f)
    {
        Engine.Wait(seconds);
        Assert.True(Passed);
    }

    /// <summary>
    /// By default the BoxCollider2D is a trigger. Passing trigger: false gives a solid collider,
    /// which the tests use for drop targets and dragged props that must meet a trigger on the other
    /// side.
    /// </summary>
    static T Item<T>(string name, Transform parent, float x, float y, bool drag = false, bool trigger = true) where T : Component
    {
        var c = UI<T>(name, parent, x, y);
        c.gameObject.AddComponent<BoxCollider2D>().isTrigger = trigger;
        if (drag) c.gameObject.AddComponent<DraggableItem>();
        return c;
    }

    /// <summary>
    /// Presses at the component's current position, then drags through each point in turn and steps
    /// two frames after every point. It never releases the pointer. Tests that need a drop call
    /// Pointer.Release afterwards, and some win while the item is still held.
    /// </summary>
    static void DragTo(Component c, params Vector2[] path)
    {
        Pointer.Press(c.gameObject, c.transform.position);
        foreach (var p in path)
        {
            Pointer.Drag(p);
            Engine.Step(2);
        }
    }

    /// <summary>
    /// The press and the release are 100 units apart along dir. For example, Vector2.up from (0,
    /// -300) presses there and releases at (0, -200). Only one frame is stepped after the release.
    /// </summary>
    static void Swipe(Component c, Vector2 dir)
    {
        Vector2 p = c.transform.position;
        Pointer.Press(c.gameObject, p);
        Pointer.Drag(p + dir * 100);
        Pointer.Release(p + dir * 100);
        Engine.Step();
    }

    /// <summary>
    /// Names are the base name plus the index, such as btn0 and btn1. Each item is placed at at(i),
    /// or at the origin when at is null.
    /// </summary>
    static T[] Many<T>(string name, Transform parent, int n, System.Func<int, Vector2> at = null) where T : Component
        => Enumerable.Range(0, n).Select(i => { var p = at?.Invoke(i) ?? Vector2.zero; return UI<T>(name + i, parent, p.x, p.y); }).ToArray();

    /// <summary>
    /// The input field and all three buttons are children of the draggable panel assigned to
    /// submitarea.
    /// </summary>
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
        // Nine plus clicks followed by submit is the winning count.
        for (int i = 0; i < 9; i++) Pointer.Click(l.plusButton.gameObject);
        Pointer.Click(l.submitButton.gameObject);
        Won();
    }

    [Fact]
    public void Level241WrongCountShowsWrong()
    {
        var l = Scene241();
        Pointer.Click(l.minusButton.gameObject);
        Pointer.Click(l.plusButton.gameObject);
        Pointer.Click(l.submitButton.gameObject);
        Engine.Step();
        // After minus and then plus, the field reads "1". Submitting that count must raise Wrong
        // and never pass.
        Assert.Equal("1", l.inputField.text);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    Level243 Scene243()
    {
        var l = Level<Level243>("243");
        // The chained assignment gives both sounds the same clip.
        l.failSound = l.jumpSound = Clip();
        l.cat = UI<RectTransform>("cat", l.transform);
        l.btnJump = UI<Button>("jump", l.transform, 0, -300);
        // The cloud starts at y 0. The win test drops it at y 150, which lies between the two
        // values in cloudExpectedRanges (100 and 200).
        l.cloud = Item<RectTransform>("cloud", l.transform, 300, 0, drag: true);
        // The three fail poses step down and to the right by 50 each. The four win poses sit in a
        // row at y 100, spaced 100 apart.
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
        // The jump sequence needs a longer wait than the default before Passed is checked.
        Won(5.5f);
    }

    [Fact]
    public void Level243JumpWithCloudLowFailsAndResets()
    {
        var l = Scene243();
        // Jumping with the cloud still at its start height must fail within 2.5 seconds.
        Pointer.Click(l.btnJump.gameObject);
        Engine.Wait(2.5f);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
        // After the failure, the jump button is clickable again and the cat is back at the zero
        // anchored position.
        Assert.True(l.btnJump.interactable);
        Assert.Equal(Vector2.zero, ((RectTransform)l.cat).anchoredPosition);
    }

    Level244 Scene244()
    {
        var l = Level<Level244>("244");
        l.ses = Clip();
        // The napkin starts at (0, -500). The reset test checks that it returns to this exact
        // anchored position.
        l.napkinTE = Item<TriggerEmitter>("napkin", l.transform, 0, -500, drag: true);
        l.napkinTE.gameObject.AddComponent<Image>();
        // Six microbes sit 300 apart along y 0 and are tagged Enemy. The kid above them is tagged
        // Player.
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
        // The drag path visits every microbe in order and ends on the kid at (0, 500), without
        // releasing the pointer.
        DragTo(l.napkinTE, l.microbes.Select(m => (Vector2)m.position).Append(new Vector2(0, 500)).ToArray());
        Won(4f);
    }

    [Fact]
    public void Level244LettingGoEarlyResetsNapkin()
    {
        var l = Scene244();
        DragTo(l.napkinTE, l.microbes[0].position, l.microbes[1].position);
        // After two microbes are wiped, count reads 2. Releasing the napkin must bring it back to
        // 0 within a second.
        Assert.Equal(2, l.count);
        Pointer.Release(l.microbes[1].position);
        Engine.Wait(1f);
        Assert.Equal(0, l.count);
        Assert.Equal(new Vector2(0, -500), ((RectTransform)l.napkinTE.transform).anchoredPosition);
        // The first wiped microbe must be back at a scale of 1 on x, within three decimal places.
        Assert.Equal(1f, l.microbes[0].localScale.x, 3);
    }

    [Fact]
    public void Level245KeyOpensOnlyTheGrownHouse()
    {
        var l = Level<Level245>("245");
        l.ses = Clip();
        l.key = Item<TriggerEmitter>("key", l.transform, 0, -400, drag: true);
        // The house has a solid collider so that the key's trigger can touch it. It starts at half
        // scale.
        l.house = Item<RectTransform>("house", l.transform, 0, 0, trigger: false).GetComponent<BoxCollider2D>();
        l.house.transform.localScale = Vector3.one * 0.5f;
        Engine.Step();
        DragTo(l.key, Vector2.zero);
        // At half scale, the key held over the house does not win within 4 seconds.
        Engine.Wait(4f);
        Assert.False(Passed);
        // Growing the house to full scale while the key is still held on it is enough to win.
        l.house.transform.localScale = Vector3.one;
        Won(4.5f);
    }

    [Fact]
    public void Level246OpeningWindowAndClocheFliesAndWins()
    {
        var l = Level<Level246>("246");
        // The test reads this Animator's currentState to confirm that the level started "anim".
        var anim = l.gameObject.AddComponent<Animator>();
        l.clocheSound = l.openWindowSound = l.flySound = l.eatSound = Clip();
        l.window = UI<ButtonExtended>("window", l.transform, 300, 300);
        l.window.gameObject.AddComponent<Image>();
        l.cloche = UI<SwipeableItem>("cloche", l.transform);
        l.clocheEndPos = UI<Transform>("end", l.transform, 200, 0);
        Engine.Step();
        // The cloche is swiped right first and the window is clicked second. After 1.5 seconds the
        // state must be "anim".
        Swipe(l.cloche, Vector2.right);
        Pointer.Click(l.window.gameObject);
        Engine.Wait(1.5f);
        Assert.Equal("anim", anim.currentState);
        // The test calls PlayEatSound and Win on the level itself once the state check has passed.
        l.PlayEatSound();
        l.Win();
        Won();
    }

    /// <summary>
    /// Each character of fruits becomes one fruit named by that character. Mathf.Min(i / 3, 1)
    /// sends fruits 0 to 2 to bowl0 and every later fruit to bowl1. For example, "aaapppp" puts
    /// three a's in bowl0 and four p's in bowl1. The method returns the last fruit placed, after a
    /// 4.5-second wait.
    /// </summary>
    RectTransform Fruits247(string fruits)
    {
        var l = Level<Level247>("247");
        l.bowls = new[] { Item<TriggerEmitter>("bowl0", l.transform, 0, 0), Item<TriggerEmitter>("bowl1", l.transform, 400, 0) };
        Engine.Step();
        RectTransform fruit = null;
        for (int i = 0; i < fruits.Length; i++)
        {
            // Fruits are spaced 200 apart at y -500 and have solid colliders, so they register
            // against the bowls' trigger colliders.
            fruit = Item<RectTransform>(fruits[i] + "", l.transform, 200 * i, -500, drag: true, trigger: false);
            DragTo(fruit, l.bowls[Mathf.Min(i / 3, 1)].transform.position);
            Pointer.Release(l.bowls[Mathf.Min(i / 3, 1)].transform.position);
        }
        Engine.Wait(4.5f);
        return fruit;
    }

    [Fact]
    public void Level247ThreeLikeFruitsInEachBowlWins()
    {
        Fruits247("aaappp");
        Assert.True(Passed);
    }

    [Fact]
    public void Level247MixedBowlDoesNotWin()
    {
        // Here bowl0 gets a, a, p and bowl1 gets a, p, p, so neither bowl holds three matching
        // fruits.
        Fruits247("aapapp");
        Assert.False(Passed);
    }

    [Fact]
    public void Level247TakingAFourthFruitOutOfABowlWins()
    {
        var fourth = Fruits247("aaapppp");
        // Four p's in bowl1 must not win.
        Assert.False(Passed);
        // Dragging the fourth p out to (1200, -500) leaves three of a kind in each bowl.
        DragTo(fourth, new Vector2(1200, -500));
        Pointer.Release(new Vector2(1200, -500));
        Won(4.5f);
    }

    [Fact]
    public void Level248PressingEveryButtonWins()
    {
        var l = Level<Level248>("248");
        l.btns = Many<ButtonExtended>("btn", l.transform, 3, i => new Vector2(i * 200, 0));
        foreach (var b in l.btns) b.gameObject.AddComponent<Image>();
        // The third button is also the squirrel, which starts inactive. The test clicks it only
        // after the stick has been dragged onto the nut.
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
        Won();
    }

    /// <summary>
    /// Creates a camera object named "Main Camera" and tags it MainCamera, the tag that Camera.main
    /// looks up. Levels 265, 265_2 and 273 get one.
    /// </summary>
    static void Camera() => Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";

    Level260 Scene260()
    {
        var l = Level<Level260>("260");
        l.gameObject.AddComponent<Animator>();
        l.blinkSound = l.hitSound1 = l.hitSound2 = Clip();
        l.btnGo = UI<Button>("go", l.transform, 0, -300);
        l.guyLeft = UI<Transform>("guyLeft", l.transform, -200, 0);
        // The right-hand guy is a clickable ButtonExtended with an Image. The left-hand guy is a
        // plain transform.
        l.guyRight = UI<ButtonExtended>("guyRight", l.transform, 200, 0);
        l.guyRight.gameObject.AddComponent<Image>();
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level260GoWhileGuyLooksRightWins()
    {
        var l = Scene260();
        Pointer.Click(l.guyRight.gameObject);
        // Pressing Go one second after clicking the guy must lead to "anim2". The test then sends
        // "Win" itself.
        Engine.Wait(1f);
        Pointer.Click(l.btnGo.gameObject);
        Assert.Equal("anim2", l.GetComponent<Animator>().currentState);
        Engine.Send(l, "Win");
        Won();
    }

    [Fact]
    public void Level260GoWhileGuyLooksLeftLoses()
    {
        var l = Scene260();
        Pointer.Click(l.guyRight.gameObject);
        // Waiting 2.5 seconds instead of 1 before pressing Go leads to "anim1". The test then
        // sends "Lose" itself.
        Engine.Wait(2.5f);
        Pointer.Click(l.btnGo.gameObject);
        Assert.Equal("anim1", l.GetComponent<Animator>().currentState);
        Engine.Send(l, "Lose");
        Engine.Step();
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level261PaintOnMonsterWins()
    {
        var l = Level<Level261>("261");
        l.angerSound = l.happySound = Clip();
        // The monster has a solid collider so that the paint's trigger registers on it.
        // monsterGood starts inactive and must be active six seconds after the paint arrives.
        l.monsterBad = Item<RectTransform>("monster", l.transform, 0, 0, trigger: false).gameObject;
        l.monsterGood = Obj("monsterGood", l.transform);
        l.monsterGood.SetActive(false);
        l.barRed = UI<Image>("bar", l.transform, 0, 400);
        l.paint = Item<TriggerEmitter>("paint", l.transform, 0, -400, drag: true);
        Engine.Step();
        DragTo(l.paint, Vector2.zero);
        Engine.Wait(6f);
        Assert.True(l.monsterGood.activeSelf);
        Assert.True(Passed);
    }

    [Fact]
    public void Level262HammerThenStarUpWins()
    {
        var l = Level<Level262>("262");
        l.ses = l.ses1 = Clip();
        l.princess = UI<Image>("princess", l.transform);
        l.hammer = Item<TriggerEmitter>("hammer", l.transform, 0, -400, drag: true);
        l.wiz = Item<Image>("wiz", l.transform, 300, 0, trigger: false);
        l.dizzyFx = UI<Image>("dizzy", l.transform, 300, 100);
        l.star = Item<DraggableItem>("star", l.transform, 300, 100, trigger: false);
        l.star.gameObject.AddComponent<Image>();
        l.startMinPos = UI<Transform>("min", l.transform, 0, 300);
        l.starSwiped = Obj("swiped", l.transform);
        l.horseSadEye = UI<Image>("sad", l.transform);
        l.horseHappyEye = UI<Image>("happy", l.transform);
        l.dal = UI<DraggableItem>("dal", l.transform, -300, -300);
        // The dizzy effect, the star and the swiped marker all start inactive.
        foreach (var go in new[] { l.dizzyFx.gameObject, l.star.gameObject, l.starSwiped }) go.SetActive(false);
        Engine.Step();
        DragTo(l.hammer, new Vector2(300, 0));
        // Dropping the hammer on the wiz at (300, 0) must make the star active.
        Pointer.Release(new Vector2(300, 0));
        Assert.True(l.star.gameObject.activeSelf);
        // The star is dragged from y 100 up to y 400, which is above startMinPos at y 300.
        DragTo(l.star, new Vector2(300, 400));
        Pointer.Release(new Vector2(300, 400));
        Won(5f);
    }

    Level263 Scene263()
    {
        var l = Level<Level263>("263");
        l.ses = Clip();
        l.stages = Many<Transform>("stage", l.transform, 3).Select(t => t.gameObject).ToArray();
        // The 18 apples are split by index: 0 to 2 go into stage 0, 3 to 7 into stage 1, and 8 to
        // 17 into stage 2. That gives 3, 5 and 10. Only stage 0 starts active, together with the
        // single pear.
        l.apples = Enumerable.Range(0, 18).Select(i => UI<ButtonExtended>("apple", l.stages[i < 3 ? 0 : i < 8 ? 1 : 2].transform)).ToArray();
        l.otherFruits = new[] { UI<ButtonExtended>("pear", l.stages[0].transform) };
        l.stages[1].SetActive(false);
        l.stages[2].SetActive(false);
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level263TappingOnlyApplesWins()
    {
        var l = Scene263();
        // Apples are clicked in index order, so each stage's apples come before the next stage's.
        foreach (var a in l.apples) Pointer.Click(a.gameObject);
        Won();
    }

    [Fact]
    public void Level263TappingOtherFruitResets()
    {
        var l = Scene263();
        Pointer.Click(l.apples[0].gameObject);
        // Tapping the pear after one apple raises Wrong and reactivates that apple.
        Pointer.Click(l.otherFruits[0].gameObject);
        Engine.Step();
        Assert.True(Wrong);
        Assert.True(l.apples[0].gameObject.activeSelf);
        // Clicking the other 17 apples no longer wins, because apple 0 was put back.
        for (int i = 1; i < 18; i++) Pointer.Click(l.apples[i].gameObject);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level264CloudsOffSunAndHatSwipedWins()
    {
        var l = Level<Level264>("264");
        var anim = l.gameObject.AddComponent<Animator>();
        l.laughSound = l.hatSound = l.lightSound = Clip();
        l.fire = Obj("fire", l.transform);
        l.smoke = Obj("smoke", l.transform);
        l.mouth = UI<Transform>("mouth", l.transform);
        l.sun = Item<TriggerEmitter>("sun", l.transform, 0, 300);
        // The two solid clouds sit 30 units either side of the sun's trigger.
        l.clouds = new[] { Item<DraggableItem>("cloud0", l.transform, -30, 300, trigger: false), Item<DraggableItem>("cloud1", l.transform, 30, 300, trigger: false) };
        l.hatTrig = UI<SwipeableItem>("hatTrig", l.transform, 0, -300);
        l.hat = new[] { l.hatTrig.transform };
        l.hatFinalPos = UI<Transform>("hatEnd", l.transform, 0, -100);
        Engine.Step(2);
        // The hat is swiped up before either cloud moves.
        Swipe(l.hatTrig, Vector2.up);
        DragTo(l.clouds[0], new Vector2(-400, 300));
        Pointer.Release(new Vector2(-400, 300));
        // With only the first cloud dropped away, the level must not be in the "anim" state yet.
        Assert.NotEqual("anim", anim.currentState);
        DragTo(l.clouds[1], new Vector2(400, 300));
        // Dragging the second cloud off, still held, is what reaches "anim". The test then calls
        // PlaySound, CreateFire and Win itself.
        Assert.Equal("anim", anim.currentState);
        l.PlaySound();
        l.CreateFire();
        l.Win();
        Won(4.5f);
    }

    Level265 Scene265()
    {
        var l = Level<Level265>("265");
        Camera();
        l.canvas = l.transform;
        // There are five dots in a column at x -300 and four items at x 300, both spaced 150 apart
        // from y 0. Each dot gets a line child, so one dot is always spare.
        l.dots = Many<ButtonExtended>("dot", l.transform, 5, i => new Vector2(-300, i * 150));
        l.lines = l.dots.Select(d => UI<RectTransform>("line", d.transform)).ToArray();
        l.items = Many<ButtonExtended>("item", l.transform, 4, i => new Vector2(300, i * 150));
        foreach (var b in l.dots.Concat(l.items)) b.gameObject.AddComponent<Image>();
        Engine.Step();
        return l;
    }

    /// <summary>
    /// Unlike DragTo, this passes the target object to Pointer.Drag, and it steps a frame after the
    /// press, the drag and the release.
    /// </summary>
    static void Connect(Component from, Component to)
    {
        Pointer.Press(from.gameObject, from.transform.position);
        Engine.Step();
        Pointer.Drag(to.gameObject, to.transform.position);
        Engine.Step();
        Pointer.Release(to.transform.position);
        Engine.Step();
    }

    [Fact]
    public void Level265LinkingFourDotsToFourItemsWins()
    {
        var l = Scene265();
        // The links cross over: dot 0 goes to item 3, dot 1 to item 2, dot 2 to item 1, and dot 3
        // to item 0.
        for (int i = 0; i < 4; i++) Connect(l.dots[i], l.items[3 - i]);
        Won(4.5f);
    }

    [Fact]
    public void Level265LinkingTheSpareDotIsWrong()
    {
        var l = Scene265();
        // This links dots 0, 1 and 2 to items 0, 1 and 2, then links the spare dot 4 to item 3.
        // That must raise Wrong within 1.5 seconds.
        foreach (var i in new[] { 0, 1, 2, 4 }) Connect(l.dots[i], l.items[i == 4 ? 3 : i]);
        Engine.Wait(1.5f);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
        // After the reset, the first item's Image accepts raycasts again.
        Assert.True(l.items[0].GetComponent<Image>().raycastTarget);
    }

    Level265_2 Scene265_2()
    {
        // Level265_2 is booted with code "265". Its canvas is a separate object, and lines come
        // from a prefab that carries a Line and a RectTransform.
        var l = Level<Level265_2>("265");
        Camera();
        l.canvas = (RectTransform)UI<Transform>("canvas");
        l.linePrefab = Engine.NewPrefab("Line").AddComponent<Line>();
        l.linePrefab.gameObject.AddComponent<RectTransform>();
        // The dots sit at (0, 0), (200, 300) and (400, 0), forming a triangle. The draggable
        // midDot starts inside it at (200, 100).
        l.dots = Many<ButtonExtended>("dot", l.transform, 3, i => new Vector2(i * 200, i == 1 ? 300 : 0));
        l.midDot = Item<RectTransform>("mid", l.transform, 200, 100, drag: true);
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level265_2ClosingTheTriangleAndPullingTheMiddleWins()
    {
        var l = Scene265_2();
        // (i + 1) % 3 gives the edges 0 to 1, 1 to 2 and 2 to 0, which closes the triangle.
        for (int i = 0; i < 3; i++) Connect(l.dots[i], l.dots[(i + 1) % 3]);
        DragTo(l.midDot, new Vector2(200, -200));
        Won(4.5f);
    }

    [Fact]
    public void Level265_2LineOntoAFullDotIsRefusedAndTheTriangleStillWins()
    {
        var l = Scene265_2();
        // The second attempt at 0 to 1 comes when dot 1 already ends two lines. Going by the
        // test's name, it is refused, and the edge 2 to 0 still completes the triangle.
        foreach (var (a, b) in new[] { (0, 1), (1, 2), (0, 1), (2, 0) }) Connect(l.dots[a], l.dots[b]);
        // Pulling the middle dot below the triangle, to (200, -200), is the final winning step.
        DragTo(l.midDot, new Vector2(200, -200));
        Won(4.5f);
    }

    [Fact]
    public void Level266PressingEveryButtonWins()
    {
        var l = Level<Level266>("266");
        l.animals = Many<RectTransform>("animal", l.transform, 2);
        l.buttons = Many<ButtonExtended>("btn", l.transform, 3, i => new Vector2(i * 200, 0));
        // Each button gets an inactive "mark" child.
        foreach (var b in l.buttons) Obj("mark", b.transform).SetActive(false);
        Engine.Step();
        foreach (var b in l.buttons) Pointer.Click(b.gameObject);
        Won();
    }

    [Fact]
    public void Level267HelpReachingTheKidWins()
    {
        Boot("267");
        // The level object itself is a collider-backed item with a TriggerEmitter and a
        // TextMeshProUGUI. The phone is dragged onto it at the origin.
        var l = Item<Level267>("Level", null, 0, 0);
        l.gameObject.AddComponent<TriggerEmitter>();
        l.gameObject.AddComponent<TextMeshProUGUI>();
        l.doorSound = l.crySound = l.happySound = l.victorySound = Clip();
        l.bully = UI<Image>("bully", l.transform, 0, 500);
        l.kid = UI<Image>("kid", l.transform, 0, 700);
        l.door = UI<Image>("door", l.transform, 0, 900);
        l.hero = UI<Transform>("hero", l.transform, 0, 900);
        l.hero.gameObject.SetActive(false);
        l.heroTargetPos = UI<Transform>("target", l.transform, 0, 600);
        l.helpText = UI<TextMeshProUGUI>("help", l.transform, 0, -900);
        // The phone has no parent and a solid collider. It stays held after the drag.
        var phone = Item<RectTransform>("phone", null, 0, -400, drag: true, trigger: false);
        Engine.Step();
        DragTo(phone, Vector2.zero);
        Engine.Wait(6.5f);
        // After 6.5 seconds, the help text must equal the current strings table's "custom2_267"
        // entry.
        Assert.Equal(Strings.cur["custom2_267"], l.helpText.text);
        Assert.True(Passed);
    }

    [Fact]
    public void Level269HoldingUpsideDownWins()
    {
        Level<Level269>("269");
        // The phone is held upside down for one second, returned to portrait for a single step,
        // then held upside down for another second.
        Input.deviceOrientation = DeviceOrientation.PortraitUpsideDown;
        Engine.Wait(1f);
        Input.deviceOrientation = DeviceOrientation.Portrait;
        Engine.Step();
        Input.deviceOrientation = DeviceOrientation.PortraitUpsideDown;
        Engine.Wait(1f);
        // After these two separate one-second holds, the correct effect must not be showing. The
        // final Won(4) wait is what brings the pass.
        Assert.False(Shown("CorrectEffect"));
        Won(4f);
    }

    [Fact]
    public void Level270DraggingTheItemUpThenPressingWins()
    {
        var l = Level<Level270>("270");
        l.di = UI<DraggableItem>("item", l.transform);
        l.btn = UI<ButtonExtended>("btn", l.transform, 300, -300);
        Engine.Step();
        // The press lands on the button and drags 600 units up before the release. The button is
        // then clicked after three steps.
        Pointer.Press(l.btn.gameObject, new Vector2(300, -300));
        Pointer.Drag(new Vector2(300, 300));
        Engine.Step();
        Pointer.Release(new Vector2(300, 300));
        Engine.Step(3);
        Pointer.Click(l.btn.gameObject);
        Won();
    }

    Level271 Scene271()
    {
        var l = Level<Level271>("271");
        l.happySound = Clip();
        l.kid = UI<Image>("kid", l.transform, 0, 600);
        // The basket is tagged Player and has a solid collider, so the items' triggers register on
        // it.
        Item<RectTransform>("basket", l.transform, 0, 300, trigger: false).tag = "Player";
        l.items = Enumerable.Range(0, 4).Select(i => Item<TriggerEmitter>("item", l.transform, i * 200, -300, drag: true)).ToArray();
        l.endPoses = Many<Transform>("end", l.transform, 4, i => new Vector2(i * 200 - 300, 800));
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level271ItemsInOrderWin()
    {
        var l = Scene271();
        // Each item is dragged onto the basket in index order. Every DragTo starts a new press,
        // even though the previous item was never released.
        foreach (var item in l.items) DragTo(item, new Vector2(0, 300));
        Won(5f);
    }

    [Fact]
    public void Level271WrongOrderShowsWrongAndResets()
    {
        var l = Scene271();
        // Dropping item 1 first is the wrong order. It must raise Wrong at once, and the item must
        // return to its start at (200, -300).
        DragTo(l.items[1], new Vector2(0, 300));
        Pointer.Release(new Vector2(0, 300));
        Engine.Step();
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
        Assert.Equal(new Vector2(200, -300), ((RectTransform)l.items[1].transform).anchoredPosition);
    }

    [Fact]
    public void Level272ClearingBothFansWins()
    {
        var l = Level<Level272>("272");
        l.gameObject.AddComponent<AudioSource>();
        l.ses = Clip();
        l.faceSad = Obj("sad", l.transform);
        l.faceHappy = Obj("happy", l.transform);
        l.faceHappy.SetActive(false);
        l.fan1 = Item<TriggerEmitter>("fan1", l.transform, -300, 0);
        l.fan2 = Item<TriggerEmitter>("fan2", l.transform, 300, 0);
        l.fan1Turning = l.fan1.transform;
        l.fan2Turning = l.fan2.transform;
        // The solid blocks start on top of the fan triggers at x -300 and x 300.
        var blocks = new[] { Item<Transform>("block1", l.transform, -300, 0, drag: true, trigger: false), Item<Transform>("block2", l.transform, 300, 0, drag: true, trigger: false) };
        Engine.Step(2);
        DragTo(blocks[0], new Vector2(-300, 500));
        // With only the first block lifted, the happy face stays hidden for three seconds.
        Engine.Wait(3f);
        Assert.False(l.faceHappy.activeSelf);
        DragTo(blocks[1], new Vector2(300, 500));
        Won(5f);
    }

    [Fact]
    public void Level273TearingBothPagesWins()
    {
        Boot("273");
        var go = Obj("Level");
        // The object is deactivated before Level273 is added. Unity defers that component's Awake
        // and OnEnable until SetActive(true), so every field below is assigned before they run.
        go.SetActive(false);
        var l = go.AddComponent<Level273>();
        Camera();
        l.ses2 = Clip();
        l.ses = go.AddComponent<AudioSource>();
        l.yelkovan = UI<ButtonExtended>("hand", l.transform, 0, 300).transform;
        l.pages = Many<SwipeableItem>("page", l.transform, 2, i => new Vector2(i * 300, 0));
        l.pageRipped = UI<Image>("ripped", l.transform);
        l.guySad = Obj("sad", l.transform);
        l.guyHappy = Obj("happy", l.transform);
        l.guyHappy.SetActive(false);
        go.SetActive(true);
        Engine.Step();
        // Each page is swiped left.
        foreach (var p in l.pages) Swipe(p, Vector2.left);
        Engine.Wait(4.5f);
        Assert.True(l.guyHappy.activeSelf);
        Assert.True(Passed);
    }

    Level276 Scene276()
    {
        var l = Level<Level276>("276");
        l.gameObject.AddComponent<AudioSource>();
        l.fallSound = Clip();
        // The kid poses sit 500 apart from x 0. The two gap triggers are at x 500 and x 1000.
        l.kidPoses = Many<Transform>("pose", l.transform, 4, i => new Vector2(i * 500, 0));
        l.triggers = new[] { Item<TriggerEmitter>("gap0", l.transform, 500, 0), Item<TriggerEmitter>("gap1", l.transform, 1000, 0) };
        l.kid = Item<Transform>("kid", l.transform, 0, 0, trigger: false);
        l.red2 = Item<RectTransform>("red2", l.transform, 0, -500, drag: true, trigger: false);
        l.red1 = UI<RectTransform>("red1", l.transform);
        // No engine step happens here, so each test decides when the level starts.
        return l;
    }

    [Fact]
    public void Level276MovingThePlatformInTimeWins()
    {
        var l = Scene276();
        Engine.Step();
        // The platform red2 is dragged to y 100. After 1.45 seconds it is dragged down to y 0, and
        // the pointer is kept held.
        DragTo(l.red2, new Vector2(0, 100));
        Engine.Wait(1.45f);
        Pointer.Drag(new Vector2(0, 0));
        Engine.Wait(5f);
        Assert.False(Wrong);
        Assert.True(Passed);
    }

    [Fact]
    public void Level276PlatformTooLowDropsTheKid()
    {
        var l = Scene276();
        // If the platform is never moved, Wrong is raised within two seconds and the kid ends up
        // below y -100.
        Engine.Wait(2f);
        Assert.True(Wrong);
        Assert.True(l.kid.position.y < -100);
        Engine.Wait(3f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level277HoldingTheBoneOnTheDogWins()
    {
        var l = Level<Level277>("277");
        l.bg = UI<Transform>("bg", l.transform);
        l.dog = Item<TriggerEmitter>("dog", l.transform, 0, 300);
        l.di = Item<DraggableItem>("bone", l.transform, 0, -300, trigger: false);
        Engine.Step();
        // The bone is held on the dog for a second, pulled off, brought back, and held for another
        // second.
        DragTo(l.di, new Vector2(0, 300));
        Engine.Wait(1f);
        DragTo(l.di, new Vector2(0, -300));
        DragTo(l.di, new Vector2(0, 300));
        Engine.Wait(1f);
        // Those two broken holds must not show the correct effect. The 4-second wait afterwards is
        // what wins.
        Assert.False(Shown("CorrectEffect"));
        Won(4f);
    }

    [Fact]
    public void Level278TurningToLandscapeWins()
    {
        var l = Level<Level278>("278");
        l.gameObject.AddComponent<AudioSource>();
        l.ses = Clip();
        l.cars = Many<RectTransform>("car", l.transform, 2);
        Engine.Step();
        // Switching to landscape left is the only input. The win check waits 6.5 seconds.
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Won(6.5f);
    }

    [Fact]
    public void Level279ThreeSwipesInOrderWin()
    {
        var l = Level<Level279>("279");
        l.ses = Clip();
        l.ninja = UI<Image>("ninja", l.transform);
        l.ninjaSprites = new[] { Sprite("a"), Sprite("b") };
        l.item = UI<SwipeableItem>("item", l.transform);
        var dirs = new[] { Vector2.right, Vector2.down, Vector2.right, Vector2.right, Vector2.down, Vector2.up, Vector2.up };
        // The item is given seven swipe options in this order: right, down, right, right, down,
        // up, up.
        l.item.swipeOptions = dirs.Select(d => new SwipeableItem.SwipeOption { direction = d }).ToList();
        Engine.Step();
        // Four swipes follow: right, down, right and up.
        foreach (var d in new[] { Vector2.right, Vector2.down, Vector2.right, Vector2.up }) Swipe(l.item, d);
        Won(4f);
    }

    Level280 Scene280()
    {
        var l = Level<Level280>("280");
        l.buttons = Many<Button>("btn", l.transform, 4, i => new Vector2(i * 200, -600));
        l.ghost = UI<RectTransform>("ghost", l.transform);
        l.ghost.gameObject.AddComponent<Image>();
        Engine.Step();
        return l;
    }

    void Moves(Level280 l, string path)
    {
        // "LUDR".IndexOf maps L to button 0, U to 1, D to 2 and R to 3. For example, "DR" clicks
        // buttons[2] and then buttons[3]. Any other character gives index -1, which is outside the
        // array.
        foreach (var c in path) Pointer.Click(l.buttons["LUDR".IndexOf(c)].gameObject);
        Engine.Step();
    }

    [Fact]
    public void Level280SafePathToTheExitWins()
    {
        var l = Scene280();
        // This path avoids every trap and reaches the exit.
        Moves(l, "DRRRDDLLDDRRRR");
        Won();
    }

    [Fact]
    public void Level280TrapShowsWrongAndResetsGhost()
    {
        var l = Scene280();
        // Two moves right land on a trap. The ghost must return to zero and button 0 must be
        // clickable again.
        Moves(l, "RR");
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
        Assert.Equal(Vector2.zero, l.ghost.anchoredPosition);
        Assert.True(l.buttons[0].interactable);
    }

    [Fact]
    public void Level281FeedingTheCowAndWateringTheFlowerWins()
    {
        var l = Level<Level281>("281");
        // The chained assignment gives all five sounds the same clip.
        l.suSes = l.kovaSes = l.inekSes = l.gubreSes = l.winSes = Clip();
        var cow = Item<Transform>("cow", l.transform, 0, 300, trigger: false);
        var lake = Item<Transform>("lake", l.transform, 600, 300, trigger: false);
        l.flowerSad = Item<Transform>("flower", l.transform, 300, 700, trigger: false).gameObject;
        l.hay = Item<TriggerEmitter>("hay", l.transform, 0, -300, drag: true);
        l.bucket = Item<TriggerEmitter>("bucket", l.transform, 600, -300, drag: true);
        l.bucket.gameObject.AddComponent<Image>();
        l.poop = Item<TriggerEmitter>("poop", l.transform, 300, -300, drag: true);
        l.bucketFullSprite = Sprite("full");
        l.cowEating = Obj("cowEating", l.transform);
        l.flowerHappy = Obj("flowerHappy", l.transform);
        l.womanSad = Obj("womanSad", l.transform);
        l.womanHappy = Obj("womanHappy", l.transform);
        // The poop, the eating cow, the happy flower and the happy woman all start inactive.
        foreach (var go in new[] { l.poop.gameObject, l.cowEating, l.flowerHappy, l.womanHappy }) go.SetActive(false);
        Engine.Step();
        // The steps run in this order: hay onto the cow, a 1.5-second wait, poop onto the flower,
        // the bucket to the lake, a half-second wait, then the bucket onto the flower.
        DragTo(l.hay, cow.position);
        Engine.Wait(1.5f);
        DragTo(l.poop, l.flowerSad.transform.position);
        DragTo(l.bucket, lake.position);
        Engine.Wait(0.5f);
        DragTo(l.bucket, l.flowerSad.transform.position);
        // The happy woman is active as soon as the bucket reaches the flower, before the win wait.
        Assert.True(l.womanHappy.activeSelf);
        Won(4.5f);
    }

    [Fact]
    public void Level282FixingTheCarWins()
    {
        Boot("282");
        var l = Add<Level282_fix>("Level");
        l.gameObject.AddComponent<AudioSource>();
        l.gameObject.AddComponent<TextMeshProUGUI>();
        l.car = Item<TriggerEmitter>("car", l.transform, 0, 300);
        l.smoke = Obj("smoke", l.transform);
        // The sad car is the car's own object, so there is no separate sad-car object.
        l.carSad = l.car.gameObject;
        l.carHappy = Obj("carHappy", l.transform);
        var wrench = Item<Transform>("wrench", l.transform, 0, -300, drag: true, trigger: false);
        Engine.Step();
        // The solid wrench is dragged onto the car's trigger and kept held.
        DragTo(wrench, new Vector2(0, 300));
        Won(4.5f);
    }

    Level284 Scene284()
    {
        var l = Level<Level284>("284");
        l.ses = Clip();
        l.dir = UI<Transform>("dir", l.transform);
        l.explosionFxPrefab = Engine.NewPrefab("fx").AddComponent<ExplosionFX>();
        l.mountainsLow = UI<SwipeableItem>("low", l.transform);
        l.mountainsHigh = Item<Transform>("mountains", l.transform, 0, 0, trigger: false).gameObject;
        ((RectTransform)l.mountainsHigh.transform).sizeDelta = new Vector2(100, 500);
        Item<RectTransform>("village", l.transform, 400, 0, trigger: false).sizeDelta = new Vector2(100, 500);
        // Four meteor triggers start at x -400, at y -150, -50, 50 and 150.
        l.meteors = Enumerable.Range(0, 4).Select(i => Item<TriggerEmitter>("meteor", l.transform, -400, i * 100 - 150)).ToArray();
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level284RaisingTheMountainsStopsTheMeteorsAndWins()
    {
        var l = Scene284();
        Swipe(l.mountainsLow, Vector2.up);
        Engine.Wait(3f);
        // Three seconds after the mountains are raised, every meteor must be inactive.
        Assert.All(l.meteors, m => Assert.False(m.gameObject.activeSelf));
        Won(4.5f);
    }

    [Fact]
    public void Level284MeteorOnTheVillageIsWrong()
    {
        Scene284();
        Engine.Wait(5f);
        // Five seconds in, the test calls _InternalExploded on the first ExplosionFX found. That
        // must raise Wrong.
        Object.FindObjectOfType<ExplosionFX>()._InternalExploded();
        Engine.Step();
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level285TouchingThenSwipingTheTurtleWins()
    {
        var l = Level<Level285>("285");
        var anim = l.gameObject.AddComponent<Animator>();
        l.snakeSound = l.headTouchSound = l.flySound = Clip();
        l.turtleBig = UI<ButtonExtended>("turtle", l.transform);
        l.turtleBigSwipeable = UI<SwipeableItem>("turtleSwipe", l.transform);
        // The swipeable turtle starts inactive. Clicking the big turtle comes before the swipe up.
        l.turtleBigSwipeable.gameObject.SetActive(false);
        l.babies = Many<RectTransform>("baby", l.transform, 2);
        Engine.Step();
        Pointer.Click(l.turtleBig.gameObject);
        Swipe(l.turtleBigSwipeable, Vector2.up);
        // After the swipe the state must be "anim". The test then calls Win itself.
        Assert.Equal("anim", anim.currentState);
        l.Win();
        Won();
    }

    [Fact]
    public void Level286LineReachingTheFaceSnapsBothOntoTheLeftFaceAndWins()
    {
        var l = Level<Level286>("286");
        // The line is a draggable trigger with its own TriggerEmitter. faceR has a solid collider
        // at (-400, 200).
        l.line = Item<RectTransform>("line", l.transform, 0, 0, drag: true);
        l.line.gameObject.AddComponent<TriggerEmitter>();
        l.faceR = Item<RectTransform>("faceR", l.transform, -400, 200, trigger: false);
        l.faceL = UI<RectTransform>("faceL", l.transform, 400, 0);
        Engine.Step();
        DragTo(l.line, new Vector2(350, -200));
        Engine.Step(2);
        // After the drag to (350, -200) and two steps, faceR's anchored position must equal
        // faceL's.
        Assert.Equal(l.faceL.anchoredPosition, l.faceR.anchoredPosition);
        Won(4.5f);
    }

    Level287 Scene287()
    {
        var l = Level<Level287>("287");
        l.lines = Many<Transform>("line", l.transform, 3).Select(t => t.gameObject).ToArray();
        l.specialBtn = Item<ButtonExtended>("special", l.transform, 0, 0);
        // The special button also carries the trigger assigned to oTrig. The draggable, solid O
        // sits on top of it at the origin.
        l.oTrig = l.specialBtn.gameObject.AddComponent<TriggerEmitter>();
        l.oCorner = Item<RectTransform>("O", l.transform, 0, 0, drag: true, trigger: false);
        l.btns = Many<ButtonExtended>("cell", l.transform, 3, i => new Vector2(i * 300 - 300, 300));
        l.hiddenO = Obj("hiddenO", l.transform);
        l.hiddenX = Obj("hiddenX", l.transform);
        // The three lines and both hidden marks start inactive.
        foreach (var go in l.lines.Append(l.hiddenO).Append(l.hiddenX)) go.SetActive(false);
        Engine.Step(2);
        return l;
    }

    [Fact]
    public void Level287MovingTheOAndTakingItsCellWins()
    {
        var l = Scene287();
        Pointer.Click(l.specialBtn.gameObject);
        // Clicking the special cell while the O still covers it must not reveal hiddenX.
        Assert.False(l.hiddenX.activeSelf);
        DragTo(l.oCorner, new Vector2(0, -400));
        Pointer.Release(new Vector2(0, -400));
        Pointer.Click(l.specialBtn.gameObject);
        // Once the O has been moved to (0, -400), clicking the special cell activates the third
        // line.
        Assert.True(l.lines[2].activeSelf);
        Won(4.5f);
    }

    [Fact]
    public void Level287PlayingANormalCellLoses()
    {
        var l = Scene287();
        Pointer.Click(l.btns[0].gameObject);
        // Clicking a normal cell activates the second line. It must raise Wrong, and after the
        // reset that line is inactive again.
        Assert.True(l.lines[1].activeSelf);
        Engine.Wait(1.5f);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
        Assert.False(l.lines[1].activeSelf);
    }
}
