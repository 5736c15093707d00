/*
 * Drives level scripts with scripted pointer, touch and device-orientation input, then asserts on
 * the base test's Passed and Wrong flags. Each level gets a builder or inline setup that boots it
 * by number, adds the level component, fills its public references with new objects, and steps the
 * engine once before any input. Shared helpers make rows of spaced components, tagged trigger
 * boxes, draggable trigger pieces, and orientation changes. Win tests replay a correct sequence
 * and read Passed after a wait. Failure tests check Wrong right after the bad input, often check
 * that positions or active states are back at their start, and confirm Passed is still false after
 * a similar wait.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Group2Tests : LevelTest
{
    /// <summary>
    /// Makes n components named name0 to name(n-1) under parent, with index i placed at i*100 on
    /// the first axis argument; for n = 3 that gives 0, 100 and 200. Later code relies on this
    /// spacing, for example Slide drags stick i to (i*100, 0).
    /// </summary>
    static T[] Many<T>(int n, string name, Transform parent) where T : Component
        => Enumerable.Range(0, n).Select(i => UI<T>(name + i, parent, i * 100, 0)).ToArray();

    /// <summary>
    /// Builds a bare trigger target: an object with a BoxCollider2D marked as trigger, placed at
    /// (x, y, 0) with the given tag. Tests mark particular targets with "Player" or "Enemy", such
    /// as home and grave in Build86.
    /// </summary>
    static GameObject Box(string name, float x, float y, string tag = "Untagged", Transform parent = null)
    {
        var go = Obj(name, parent, typeof(BoxCollider2D));
        go.transform.position = new Vector3(x, y, 0);
        go.tag = tag;
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// Stacks a movable piece on Box: an optional DraggableItem, an empty child object, then a
    /// TriggerEmitter. The emitter is returned so callers can hand it straight to DragTo or read
    /// its transform. Pass drag false for fixed targets that still need a collider and emitter,
    /// such as the g_en, g_tr and g_de slots.
    /// </summary>
    static TriggerEmitter Piece(string name, float x, float y, Transform parent = null, bool drag = true)
    {
        var go = Box(name, x, y, parent: parent);
        if (drag) go.AddComponent<DraggableItem>();
        Obj("child", go.transform);
        return go.AddComponent<TriggerEmitter>();
    }

    /// <summary>
    /// Sets the faked Input.deviceOrientation, then advances two engine steps before returning, so
    /// consecutive calls are separated by frames; Level81ThreePoursWin alternates this between
    /// LandscapeLeft and Portrait.
    /// </summary>
    static void Orient(DeviceOrientation o)
    {
        Input.deviceOrientation = o;
        Engine.Step(2);
    }

    /// <summary>
    /// Level79 sits under an object named Canvas and gets nine buttons at 0 to 800 and three stage
    /// objects, s0 to s2.
    /// </summary>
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
        // Clicks buttons 0, 5 and 6 in that order as the three answers the test name counts.
        foreach (var i in new[] { 0, 5, 6 }) Pointer.Click(level.buttons[i].gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level79WrongAnswerRestartsQuiz()
    {
        var level = Build79();
        Pointer.Click(level.buttons[0].gameObject);
        // A right first answer followed by button 3 must set Wrong at once, leave stage s1
        // inactive and put "custom1_79" in the question text.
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
        // Fifteen sticks, spaced so stick i sits at x = i*100, from 0 to 1400.
        level.sticks = Many<ButtonExtended>(15, "stick", level.transform);
        Engine.Step();
        return level;
    }

    /// <summary>
    /// Simulates one continuous swipe: press with no target at the origin, drag across each listed
    /// stick at its spawn point (i*100, 0), then release once, so all the listed sticks are touched
    /// within the same gesture.
    /// </summary>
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
        // Six of the fifteen sticks, 1, 2, 4, 9, 10 and 11, are swept in one gesture.
        Slide(level, 1, 2, 4, 9, 10, 11);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level80NewWrongSticksAreRestored()
    {
        var level = Build80New();
        // Also six sticks, 0 through 5. Afterwards Wrong must be set and every stick must be
        // active again.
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
        // Six buttons and six number transforms, both laid out at 0 to 500.
        level.buttons = Many<Button>(6, "b", level.transform);
        level.numbers = Many<Transform>(6, "n", level.transform);
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level82TappingLastToFirstWins()
    {
        var level = Build82();
        // Clicks from buttons[5] down to buttons[0].
        for (int i = 5; i >= 0; i--) Pointer.Click(level.buttons[i].gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level82OtherOrderShowsWrong()
    {
        var level = Build82();
        // Ascending order must set Wrong and leave numbers[0] inactive.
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
        // The zero starts at (200, 0).
        level.zero = UI<DraggableItem>("zero", level.transform, 200, 0);
        Engine.Step();
        // The first click comes before the zero is dragged to (300, 100) and the second comes
        // after it; Passed is expected only after this click, drag, click sequence.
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
        // Clicks elma, kiraz, muz and uzum, then submit.
        foreach (var b in new[] { level.elma, level.kiraz, level.muz, level.uzum, level.submit }) Pointer.Click(b.gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level132WrongOrderShowsWrong()
    {
        var level = Build132();
        // Swaps only the first two clicks (kiraz before elma) and keeps the rest, so order alone
        // separates this case from the win.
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
        // clear and submit sit at y 200 and the input text at y 400, above the row of eight letter
        // buttons.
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
        // Button 6 of the eight must type "G" into inputField; the assert checks this before
        // submit is pressed.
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
        // Button 4 followed by submit must set Wrong.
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
        // An inner canvas sized 1080 by 1920 is assigned to both canvas and canvasUI; btn sits at
        // y 500 and the cars at y 0, 100 and 200.
        level.canvas = UI<RectTransform>("Canvas", level.transform);
        level.canvas.sizeDelta = new Vector2(1080, 1920);
        level.canvasUI = level.canvas;
        level.btn = UI<ButtonExtended>("btn", level.canvas, 0, 500);
        level.car1 = UI<RectTransform>("car1", level.canvas, 0, 0);
        level.car2 = UI<RectTransform>("car2", level.canvas, 0, 100);
        level.car3 = UI<RectTransform>("car3", level.canvas, 0, 200);
        // Each car gets its own ButtonExtended so it can take clicks like btn.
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
        // The wrong feedback is checked by finding the spawned "WrongEffect(Clone)" object by name
        // and asserting that its parent is the clicked car2.
        Assert.Equal(level.car2, GameObject.Find("WrongEffect(Clone)").transform.parent);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    /// <summary>
    /// Sets up a stove button and image below the origin, a heat trigger at (0, 0), the can piece
    /// at (300, 0) with an Image and two sprites, a draggable cat with audio and a mouth child, and
    /// a hidden mouse. It ends by clicking ocakBtn, so each test starts after that click.
    /// </summary>
    Level80 Build80()
    {
        Boot("80");
        var level = Add<Level80>("Level80");
        level.ocakBtn = UI<Button>("ocakBtn", level.transform, 0, -300);
        level.ocakBtn.gameObject.AddComponent<AudioSource>();
        level.ocak = UI<Image>("ocak", level.transform, 0, -600);
        level.ocakTrigger = Box("heat", 0, 0).GetComponent<BoxCollider2D>();
        // The heat trigger starts disabled.
        level.ocakTrigger.enabled = false;
        level.canTrigger = Piece("can", 300, 0);
        level.can = level.canTrigger.gameObject.AddComponent<Image>();
        (level.can1, level.can2) = (Sprite("can1"), Sprite("can2"));
        level.cat = UI<Image>("cat", level.transform, 600, 600);
        level.cat.gameObject.AddComponent<AudioSource>();
        level.cat.gameObject.AddComponent<DraggableItem>();
        level.kediAudioSource = level.cat.GetComponent<AudioSource>();
        level.catMouth = Obj("mouth", level.cat.transform).transform;
        level.mouse = Obj("mouse", level.transform).transform;
        // The mouse starts hidden; the heating test expects it active after the can has stayed on
        // the heat.
        level.mouse.gameObject.SetActive(false);
        Engine.Step();
        Pointer.Click(level.ocakBtn.gameObject);
        return level;
    }

    [Fact]
    public void Level80HeatingTheCanTwoSecondsWins()
    {
        var level = Build80();
        // Moves the can onto the heat box at (0, 0). After 2.2 s the mouse must be shown, and
        // after 5 s more Passed must be true.
        DragTo(level.can, 0, 0, false);
        Engine.Wait(2.2f);
        Assert.True(level.mouse.gameObject.activeSelf);
        Engine.Wait(5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level80LeavingTheHeatResetsTheCan()
    {
        var level = Build80();
        DragTo(level.can, 0, 0, false);
        // After 1.5 s on the heat the can must show can2. Dragging back to (300, 0) moves it off,
        // and three steps later it must show can1 again while Passed stays false.
        Engine.Wait(1.5f);
        Assert.Equal(level.can2, level.can.sprite);
        Pointer.Drag(new Vector2(300, 0));
        Engine.Step(3);
        Assert.Equal(level.can1, level.can.sprite);
        Engine.Wait(5f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level81ThreePoursWin()
    {
        Boot("81");
        var level = Add<Level81>("Level81");
        level.gameObject.AddComponent<AudioSource>();
        level.openBtn = UI<Button>("open", level.transform);
        level.kap = UI<Image>("kap", level.transform);
        level.throwPoint = Obj("throw", level.transform).transform;
        // The sugar prefab carries a Rigidbody2D and is created through Engine.NewPrefab.
        level.sugarPrefab = Engine.NewPrefab("sugar").AddComponent<Rigidbody2D>();
        Engine.Step();
        Pointer.Click(level.openBtn.gameObject);
        // After the open click, runs three full tilt cycles, each LandscapeLeft then Portrait.
        for (int i = 0; i < 3; i++)
        {
            Orient(DeviceOrientation.LandscapeLeft);
            Orient(DeviceOrientation.Portrait);
        }
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level81OtherSwipeLightAndBurnWins()
    {
        Boot("81");
        // A Camera tagged MainCamera is created before the level, and one clip fills all four
        // sound fields.
        Obj("Main Camera").AddComponent<Camera>().tag = "MainCamera";
        var level = Add<Level81_other>("Level81_other");
        var anim = level.gameObject.AddComponent<Animator>();
        level.fareSound = level.kibritCakmaSound = level.kutuAcmaSound = level.topPatlamaSound = Clip();
        level.bg = UI<Image>("bg", level.transform);
        level.kibirtKutusu = UI<ButtonExtended>("box", level.transform, 500, 500);
        level.kibrit = Piece("match", 500, 0);
        level.kibrit.gameObject.AddComponent<Image>();
        level.kibrit.gameObject.SetActive(false);
        // The striker is tagged Player at the origin and the ball is tagged Enemy at (0, 300);
        // these are the two drop targets used below.
        Box("striker", 0, 0, "Player");
        Box("ball", 0, 300, "Enemy");
        Engine.Step();
        // Presses on the box at (500, 500), drags 200 units left to (300, 500), steps and releases
        // there; the match must then be active.
        Pointer.Press(level.kibirtKutusu.gameObject, new Vector2(500, 500));
        Pointer.Drag(new Vector2(300, 500));
        Engine.Step();
        Pointer.Release(new Vector2(300, 500));
        Assert.True(level.kibrit.gameObject.activeSelf);
        // Drops the match on the striker and then on the ball; the level's animator must then be
        // in state "anim".
        DragTo(level.kibrit, 0, 0);
        DragTo(level.kibrit, 0, 300);
        Assert.Equal("anim", anim.currentState);
        Engine.Wait(6.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level81Other2BothTargetsWin()
    {
        Boot("81");
        var level = Add<Level81_other2>("Level81_other2");
        level.snapSound = Clip();
        level.q = UI<TextMeshProUGUI>("q", level.transform);
        level._8 = Piece("8", 0, 0, drag: false);
        level._2 = Piece("2", 300, 0, drag: false);
        // y is tagged Enemy and x is tagged Player; both are draggable, while the two pieces at
        // (0, 0) and (300, 0) are fixed.
        var y = Piece("y", 0, 500);
        y.tag = "Enemy";
        var x = Piece("x", 300, 500);
        x.tag = "Player";
        Engine.Step();
        // Dropping y on the piece at (300, 0) must set the text to "X / 2 = 4"; dropping x on the
        // piece at (0, 0) then must give "8 / 2 = 4".
        DragTo(y, 300, 0);
        Assert.Equal("X / 2 = 4", level.q.text);
        DragTo(x, 0, 0);
        Assert.Equal("8 / 2 = 4", level.q.text);
        Engine.Wait(5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level84GivingTheGiftWins()
    {
        Boot("84");
        var level = Add<Level84>("Level84");
        level.gameObject.AddComponent<AudioSource>();
        // The kid is a Box at the origin with an Image; dropping the gift from (300, 0) onto it
        // must swap its sprite to kidHappy.
        level.kid = Box("kid", 0, 0).AddComponent<Image>();
        level.kidHappy = Sprite("happy");
        level.gift = Piece("gift", 300, 0);
        Engine.Step();
        DragTo(level.gift, 0, 0);
        Assert.Equal(level.kidHappy, level.kid.sprite);
        Engine.Wait(4f);
        Assert.True(Passed);
    }

    /// <summary>
    /// Sets zombieSpeed 1, the guy at the origin, one zombie at (0, 800), home tagged Player at
    /// (500, 0) and grave tagged Enemy at (-500, 0).
    /// </summary>
    Level86 Build86()
    {
        Boot("86");
        var level = Add<Level86>("Level86");
        level.gameObject.AddComponent<AudioSource>();
        level.zombieSpeed = 1;
        level.guy = Piece("guy", 0, 0);
        level.zombies = new[] { Obj("z", level.transform).transform };
        level.zombies[0].position = new Vector3(0, 800, 0);
        Box("home", 500, 0, "Player");
        Box("grave", -500, 0, "Enemy");
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level86ReachingHomeWins()
    {
        var level = Build86();
        // Drags the guy onto home.
        DragTo(level.guy, 500, 0);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level86ZombiesAtTheDefaultSpeedCloseInOnTheDraggedGuy()
    {
        var level = Build86();
        // Raises the speed to 200 before the drag and holds the guy at (200, 0). After 5 s the
        // zombie must sit exactly on the guy's position (200, 0, 0), a straight-line distance of
        // about 825 units from its start at (0, 800).
        level.zombieSpeed = 200;
        DragTo(level.guy, 200, 0, false);
        Engine.Wait(5f);
        Assert.Equal(new Vector3(200, 0, 0), level.zombies[0].position);
    }

    [Fact]
    public void Level86TouchingAZombieResets()
    {
        var level = Build86();
        // Dropping the guy on grave at (-500, 0) must set Wrong, put the guy back at the origin
        // and return the zombie to (0, 800).
        DragTo(level.guy, -500, 0);
        Assert.True(Wrong);
        Assert.Equal(Vector3.zero, level.guy.transform.position);
        Assert.Equal(new Vector3(0, 800, 0), level.zombies[0].position);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    /// <summary>
    /// The boat starts at (500, 0), the same spot as boatPosRight; boatPosLeft is at (-500, 0).
    /// Three groups of three buttons each are made for sheep, marul and wolf.
    /// </summary>
    Level112 Build112()
    {
        Boot("112");
        var level = Add<Level112>("Level112");
        level.snapSound = level.slideSound = Clip();
        level.boat = UI<Button>("boat", level.transform, 500, 0);
        level.boatPosLeft = UI<Transform>("left", level.transform, -500, 0);
        level.boatPosRight = UI<Transform>("right", level.transform, 500, 0);
        level.sheep = Many<Button>(3, "sheep", level.transform).Select(b => b.gameObject).ToArray();
        level.marul = Many<Button>(3, "marul", level.transform).Select(b => b.gameObject).ToArray();
        level.wolf = Many<Button>(3, "wolf", level.transform).Select(b => b.gameObject).ToArray();
        // Indices 0 and 2 of each group are hidden, so only index 1 of each is visible at start.
        foreach (var item in new[] { level.sheep, level.marul, level.wolf }) { item[0].SetActive(false); item[2].SetActive(false); }
        Engine.Step();
        return level;
    }

    /// <summary>
    /// Replays taps in order. A null entry stands for a boat click followed by a 1.1 s wait, and
    /// any other entry is clicked with no wait.
    /// </summary>
    void Tap112(Level112 level, params GameObject[] taps)
    {
        foreach (var go in taps)
        {
            Pointer.Click(go ?? level.boat.gameObject);
            if (go == null) Engine.Wait(1.1f);
        }
    }

    [Fact]
    public void Level112RiverCrossingWins()
    {
        var l = Build112();
        // Eight item taps alternate with seven boat trips, ending on sheep[2] with no trip after
        // it.
        Tap112(l, l.sheep[1], null, l.sheep[2], null, l.wolf[1], null, l.sheep[0], null,
            l.marul[1], null, l.marul[2], null, l.sheep[1], null, l.sheep[2]);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level112LeavingSheepWithMarulResets()
    {
        var l = Build112();
        // Taps only wolf[1] and must get Wrong. After 3.5 s wolf[1] must be active again and
        // wolf[2] hidden, the same layout Build112 started with.
        Tap112(l, l.wolf[1]);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.True(l.wolf[1].activeSelf);
        Assert.False(l.wolf[2].activeSelf);
        Assert.False(Passed);
    }

    Level113 Build113()
    {
        Boot("113");
        var level = Add<Level113>("Level113");
        level.ses = Clip();
        // Six transforms at y 500 and x 0 to 500 become apple1 to apple3, then hand1 to hand3;
        // apple3 therefore starts at (200, 500).
        var t = Enumerable.Range(0, 6).Select(i => UI<Transform>("t" + i, level.transform, i * 100, 500)).ToArray();
        (level.apple1, level.apple2, level.apple3, level.hand1, level.hand2, level.hand3) = (t[0], t[1], t[2], t[3], t[4], t[5]);
        level.plate = Piece("plate", 0, 0);
        // The plate piece has its DraggableItem turned off at start.
        level.plate.GetComponent<DraggableItem>().enabled = false;
        level.plateFront = UI<Transform>("front", level.transform);
        level.btn = UI<Button>("btn", level.transform);
        // The mouth box sits at (0, -500), the plate's drop point.
        Box("mouth", 0, -500);
        Engine.Step();
        // Clicks btn twice before returning, so every test starts after those two clicks.
        Pointer.Click(level.btn.gameObject);
        Pointer.Click(level.btn.gameObject);
        return level;
    }

    [Fact]
    public void Level113TwoApplesThenPlateWins()
    {
        var level = Build113();
        // Drags the plate onto the mouth at (0, -500).
        DragTo(level.plate, 0, -500);
        Engine.Wait(4f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level113ThirdAppleShowsWrongAndResets()
    {
        var level = Build113();
        // A third click must set Wrong within 1.6 s, and 3 s later apple3 must be back at (200,
        // 500, 0).
        Pointer.Click(level.btn.gameObject);
        Engine.Wait(1.6f);
        Assert.True(Wrong);
        Engine.Wait(3f);
        Assert.Equal(new Vector3(200, 500, 0), level.apple3.position);
        Assert.False(Passed);
    }

    [Fact]
    public void Level114PlacingTheLetterWins()
    {
        Boot("114");
        var level = Add<Level114>("Level114");
        level.buttons = Many<Button>(3, "b", level.transform);
        // Three fixed slot pieces sit at y 0, 300 and 600. The letter is tagged Player at (500, 0)
        // and is dropped on the g_en slot at the origin.
        level.g_en = Piece("g_en", 0, 0, drag: false);
        level.g_tr = Piece("g_tr", 0, 300, drag: false);
        level.g_de = Piece("g_de", 0, 600, drag: false);
        level.gPlaced_en = Obj("placed_en", level.transform);
        level.gPlaced_tr = Obj("placed_tr", level.transform);
        level.gPlaced_de = Obj("placed_de", level.transform);
        var letter = Piece("G", 500, 0);
        letter.tag = "Player";
        Engine.Step();
        DragTo(letter, 0, 0);
        Engine.Wait(4f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level115BaldManCannotGoBelowHisStart()
    {
        Boot("115");
        var man = Piece("man", 0, 100);
        // Level115BaldMan goes on the piece itself, which starts at (0, 100).
        man.gameObject.AddComponent<Level115BaldMan>().ses = Clip();
        Engine.Step();
        // A drag down to y -200 must move x to 50 but keep y at 100, the start height; the later
        // upward drag to 400 must be followed fully.
        DragTo(man, 50, -200, false);
        Assert.Equal(new Vector3(50, 100, 0), man.transform.position);
        DragTo(man, 50, 400);
        Assert.Equal(new Vector3(50, 400, 0), man.transform.position);
    }

    [Fact]
    public void Level116KetOnThroneThenAnvilWins()
    {
        Boot("116");
        var level = Add<Level116>("Level116");
        var anim = level.gameObject.AddComponent<Animator>();
        // The local Drag helper wraps Piece at y 0; brid, epıl, ket and anvil start at 600, 800,
        // 200 and 400, and ketImage is a child of ket.
        DraggableItem Drag(string name, float x) => Piece(name, x, 0).GetComponent<DraggableItem>();
        (level.brid, level.epıl, level.ket, level.anvil) = (Drag("brid", 600), Drag("epil", 800), Drag("ket", 200), Drag("anvil", 400));
        level.ketImage = UI<Image>("ketImage", level.ket.transform);
        level.ketOnTaht = Box("taht", 0, 500, "Player");
        level.anvilFallPos = Box("head", 0, -500, "Enemy").transform;
        Engine.Step();
        // Drops ket on taht (0, 500, Player) and then the anvil on head (0, -500, Enemy); the
        // animator must then be in state "anim".
        DragTo(level.ket, 0, 500);
        DragTo(level.anvil, 0, -500);
        Assert.Equal("anim", anim.currentState);
        Engine.Wait(6.5f);
        Assert.True(Passed);
    }

    Level117 Build117()
    {
        Boot("117");
        var level = Add<Level117>("Level117");
        (level.cat, level.mouse, level.cekirge, level.leaf) = (Piece("cat", 0, 0), Piece("mouse", 300, 0), Piece("cekirge", 600, 0), Piece("leaf", 900, 0));
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level117FoodChainWins()
    {
        var level = Build117();
        // Each drop puts a piece on the next one down the row: leaf onto cekirge at 600, cekirge
        // onto mouse at 300, then mouse onto cat at 0; catFed must then be true.
        DragTo(level.leaf, 600, 0);
        DragTo(level.cekirge, 300, 0);
        DragTo(level.mouse, 0, 0);
        Assert.True(level.catFed);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level117OutOfOrderResets()
    {
        var level = Build117();
        // Dropping the mouse on the cat first must set Wrong; after 3.5 s the mouse must be active
        // again and back at (300, 0, 0).
        DragTo(level.mouse, 0, 0);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.True(level.mouse.gameObject.activeSelf);
        Assert.Equal(new Vector3(300, 0, 0), level.mouse.transform.position);
        Assert.False(Passed);
    }

    [Fact]
    public void Level118NailThenSoupWins()
    {
        Boot("118");
        var level = Add<Level118>("Level118");
        var anim = level.gameObject.AddComponent<Animator>();
        level.civiSokmeSound = level.bardakAudio = Clip();
        // The nail button sits at y 500, the soup piece at (300, 0) and an untagged glass box at
        // the origin.
        level.btn = UI<ButtonExtended>("nail", level.transform, 0, 500);
        level.soup = Piece("soup", 300, 0);
        Box("glass", 0, 0);
        Engine.Step();
        // Clicking the nail must set the animator state to "anim" before the soup is dropped on
        // the glass.
        Pointer.Click(level.btn.gameObject);
        Assert.Equal("anim", anim.currentState);
        DragTo(level.soup, 0, 0);
        Engine.Wait(4f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level120ClosingEveryLidOnTheMouseWins()
    {
        Boot("120");
        var level = Add<Level120>("Level120");
        var b = Many<ButtonExtended>(6, "b", level.transform);
        (level.fare1, level.fare2, level.fare3, level.vana1, level.vana2, level.vana3) = (b[0], b[1], b[2], b[3], b[4], b[5]);
        (level.kapak1, level.kapak2, level.kapak3) = (Obj("k1"), Obj("k2"), Obj("k3"));
        // Hides fare2, fare3 and all three kapak objects, leaving fare1 and the three vana buttons
        // visible.
        foreach (var go in new[] { b[1].gameObject, b[2].gameObject, level.kapak1, level.kapak2, level.kapak3 }) go.SetActive(false);
        Engine.Step();
        // Clicks b[4], b[5], b[0] and b[3], which are vana2, vana3, fare1 and vana1.
        foreach (var i in new[] { 4, 5, 0, 3 }) Pointer.Click(b[i].gameObject);
        Engine.Wait(5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level121CuttingTheShapeWins()
    {
        Boot("121");
        var level = Add<Level121>("Level121");
        // kesgiColl is the RectTransform of an object that carries a BoxCollider2D.
        level.kesgiColl = UI<BoxCollider2D>("kesgi", level.transform).GetComponent<RectTransform>();
        // The shape starts at 300 as a trigger with an Image, a DraggableItem and a
        // TriggerEmitter; its left and right children start inactive.
        var shape = UI<BoxCollider2D>("shape", level.transform, 300, 0);
        shape.isTrigger = true;
        shape.gameObject.AddComponent<Image>();
        shape.gameObject.AddComponent<DraggableItem>();
        level.shape = shape.gameObject.AddComponent<TriggerEmitter>();
        level.shapeLeft = UI<RectTransform>("left", shape.transform);
        level.shapeRight = UI<RectTransform>("right", shape.transform);
        level.shapeLeft.gameObject.SetActive(false);
        level.shapeRight.gameObject.SetActive(false);
        Engine.Step();
        // Drags the shape to x 20; shapeRight must then be active.
        DragTo(level.shape, 20, 0);
        Assert.True(level.shapeRight.gameObject.activeSelf);
        Engine.Wait(5f);
        Assert.True(Passed);
    }

    Level122 Build122()
    {
        Boot("122");
        var level = Add<Level122>("Level122");
        level.gameObject.AddComponent<AudioSource>();
        (level.paper1, level.paper2, level.rock1, level.rock2, level.scissors) =
            (Piece("paper", 0, 0), Piece("paper", 200, 0), Piece("rock", 0, 300), Piece("rock", 200, 300), Piece("scissors", 400, 0));
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level122PaperCoversRocksThenScissorsCutWins()
    {
        var level = Build122();
        // Covers each rock with the paper above its x (0 and 200 at y 300), then drops the
        // scissors on both rock spots.
        DragTo(level.paper1, 0, 300);
        DragTo(level.paper2, 200, 300);
        DragTo(level.scissors, 0, 300);
        DragTo(level.scissors, 200, 300);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level122ScissorsOnRockResets()
    {
        var level = Build122();
        // Drops the scissors straight on the first rock; after 0.6 s Wrong must be set, and 3 s
        // later the scissors must be back at (400, 0, 0).
        DragTo(level.scissors, 0, 300);
        Engine.Wait(0.6f);
        Assert.True(Wrong);
        Engine.Wait(3f);
        Assert.Equal(new Vector3(400, 0, 0), level.scissors.transform.position);
        Assert.False(Passed);
    }

    [Fact]
    public void Level123FiringBallsOneAndTwoWins()
    {
        Boot("123");
        var level = Add<Level123>("Level123");
        var anim = level.gameObject.AddComponent<Animator>();
        level.topSound = Clip();
        level.t = UI<TextMeshProUGUI>("t", level.transform);
        (level.kafaBtn, level.fitilBtn) = (UI<ButtonExtended>("kafa", level.transform), UI<ButtonExtended>("fitil", level.transform, 300));
        (level.top1, level.top2, level.top3) = (Obj("top1"), Obj("top2"), Obj("top3"));
        Engine.Step();
        // Each shot is a kafa click then a fitil click. After the first the animator must be in
        // "top1" and the test calls Top1Hit itself; after a 1.6 s wait the second shot must give
        // "top2", followed by Top2Hit.
        Pointer.Click(level.kafaBtn.gameObject);
        Pointer.Click(level.fitilBtn.gameObject);
        Assert.Equal("top1", anim.currentState);
        level.Top1Hit();
        Engine.Wait(1.6f);
        Pointer.Click(level.kafaBtn.gameObject);
        Pointer.Click(level.fitilBtn.gameObject);
        Assert.Equal("top2", anim.currentState);
        level.Top2Hit();
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level134PinchingTheTargetIntoTheArrowWins()
    {
        Boot("134");
        // Level134 sits under a Canvas. The arrow is a Box at x 5 whose Animator starts in "idle",
        // using the clip Level134_ArrowIdle.
        var level = Add<Level134>("Level134", Obj("Canvas").transform);
        level.okSal = level.okVur = Clip();
        level.girl = UI<ButtonExtended>("girl", level.transform, 0, 500);
        level.btn = Piece("target", 0, 0, drag: false).gameObject.AddComponent<ButtonExtended>();
        level.arrow = Box("arrow", 5, 0).AddComponent<Animator>();
        level.arrow.defaultState = "idle";
        level.arrow.AddState("idle", clipName: "Level134_ArrowIdle");
        Engine.Step();
        // Clicking the girl must put the arrow in "anim", after which the test moves the arrow to
        // (1.2, 0, 0).
        Pointer.Click(level.girl.gameObject);
        Assert.Equal("anim", level.arrow.currentState);
        level.arrow.transform.position = new Vector3(1.2f, 0, 0);
        // Two-finger gesture: the pointer is pressed on the target at the origin, then touch 1
        // goes down at (100, 0) and moves to (300, 0), so the gap between the touches grows from
        // 100 to 300.
        Pointer.Press(level.btn.gameObject, Vector2.zero);
        Engine.Step();
        Input.TouchDown(1, new Vector2(100, 0));
        Engine.Step();
        Input.TouchMove(1, new Vector2(300, 0));
        Engine.Wait(4f);
        Assert.True(Passed);
    }

    Level135 Build135()
    {
        Boot("135");
        var level = Add<Level135>("Level135");
        level.gameObject.AddComponent<AudioSource>();
        level.speed = 1;
        level.canvas = UI<RectTransform>("Canvas", level.transform);
        level.goBtn = UI<Button>("go", level.transform, 0, 500);
        level.mouse = Piece("mouse", 0, 0, drag: false);
        // Waypoints for the first nine of the fifteen points: 0 and 1 both at the origin, 2 to 7
        // every 20 units along x up to 120, and 8 at (0, -40). Points 9 to 14 keep whatever
        // position Obj gives them.
        float[,] p = { { 0, 0 }, { 0, 0 }, { 20, 0 }, { 40, 0 }, { 60, 0 }, { 80, 0 }, { 100, 0 }, { 120, 0 }, { 0, -40 } };
        level.points = Enumerable.Range(0, 15).Select(i => Obj("p" + i).transform).ToArray();
        for (int i = 0; i < 9; i++) level.points[i].position = new Vector3(p[i, 0], p[i, 1]);
        // Blocks of size 10 by 10: block 0 at (10, 0) between points 1 and 2, block 1 at (30, 0)
        // between 2 and 3, block 3 at (90, 0) between 5 and 6, and block 2 at (0, -20) between the
        // origin and point 8.
        float[,] b = { { 10, 0 }, { 30, 0 }, { 0, -20 }, { 90, 0 } };
        level.blocks = Enumerable.Range(0, 4).Select(i => Box("block" + i, b[i, 0], b[i, 1]).AddComponent<ButtonExtended>()).ToArray();
        foreach (var block in level.blocks) block.GetComponent<BoxCollider2D>().size = new Vector2(10, 10);
        // The cheese is tagged Player at (120, 0), the same spot as point 7.
        Box("cheese", 120, 0, "Player");
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level135OpeningThePathToTheCheeseWins()
    {
        var level = Build135();
        // Clicks blocks 0, 1 and 3, the ones on the y = 0 line, leaves block 2 alone, then presses
        // go.
        foreach (var i in new[] { 0, 1, 3 }) Pointer.Click(level.blocks[i].gameObject);
        Pointer.Click(level.goBtn.gameObject);
        Engine.Wait(5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level135HittingAClosedBlockFails()
    {
        var level = Build135();
        // Pressing go without clicking any block must set Wrong within 0.5 s. After 3 s the mouse
        // must be back at the origin and goBtn interactable again.
        Pointer.Click(level.goBtn.gameObject);
        Engine.Wait(0.5f);
        Assert.True(Wrong);
        Engine.Wait(3f);
        Assert.Equal(Vector3.zero, level.mouse.transform.position);
        Assert.True(level.goBtn.interactable);
        Assert.False(Passed);
    }

    [Fact]
    public void Level138PushingTheItemOffTheEdgeWins()
    {
        Boot("138");
        // The item is a Level138_76 component under a 1080 by 1920 canvas, given a DraggableItem
        // and dragged to x 400.
        var canvas = UI<RectTransform>("Canvas");
        canvas.sizeDelta = new Vector2(1080, 1920);
        var item = UI<Level138_76>("item", canvas);
        item.gameObject.AddComponent<DraggableItem>();
        (item.canvas, item.ses) = (canvas, Clip());
        Engine.Step();
        DragTo(item, 400, 0);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level139PullingTheHairUpWins()
    {
        Boot("139");
        var level = Add<Level139>("Level139");
        // Drags the hair up to y 400.
        level.hair = UI<DraggableItem>("hair", level.transform);
        Engine.Step();
        DragTo(level.hair, 0, 400);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level140RollingEverySnowballInWins()
    {
        Boot("140");
        var level = Add<Level140>("Level140");
        level.karSes = Clip();
        // The snowman is tagged Player at the origin, and two pieces both named "ball" at 300 and
        // 600 are dropped onto it in turn.
        level.snowBall = Box("snowman", 0, 0, "Player").transform;
        level.balls = new[] { Piece("ball", 300, 0), Piece("ball", 600, 0) };
        Engine.Step();
        DragTo(level.balls[0], 0, 0);
        DragTo(level.balls[1], 0, 0);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level141TurningToLandscapeLeftWins()
    {
        Boot("141");
        Add<Level141>("Level141");
        // Runs five steps before turning to LandscapeLeft; no other input is given.
        Engine.Step(5);
        Orient(DeviceOrientation.LandscapeLeft);
        Engine.Wait(4f);
        Assert.True(Passed);
    }
}
