/*
 * Runs levels 211 to 240 of a puzzle game with scripted input and checks how each one ends. Every
 * test calls Boot with its level number, builds the objects that level's fields need, and steps
 * the engine once so the components start. It then drives taps, drags and swipes through Pointer
 * and moves time forward with Engine.Wait. Finally it asserts on Passed, Wrong, CorrectMarks or on
 * scene state. Small static helpers build colliders, trigger emitters, draggables, position
 * markers and rows of buttons, and the SceneNNN methods share one layout between the tests of a
 * level. Each wait has to outlast the timed reaction that its assertion checks.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Boot, Add, UI, Obj, Sprite, Clip, DragTo, Passed, Wrong and CorrectMarks come from LevelTest.
/// Every [Fact] here calls Boot with its level number before it builds anything.
/// </summary>
public class Group4Tests : LevelTest
{
    /// <summary>
    /// Gets a BoxCollider2D from UI with no parent at (x, y), then sets isTrigger and the tag.
    /// Tests pass "Player" or "Enemy" for the objects they drag onto something, and leave other
    /// boxes "Untagged". Emitter is the only caller that passes trigger true.
    /// </summary>
    static BoxCollider2D Box(string name, float x, float y, string tag = "Untagged", bool trigger = false)
    {
        var c = UI<BoxCollider2D>(name, null, x, y);
        c.isTrigger = trigger;
        c.tag = tag;
        return c;
    }

    /// <summary>
    /// Returns a TriggerEmitter that shares its GameObject with a trigger BoxCollider2D at (x, y).
    /// </summary>
    static TriggerEmitter Emitter(string name, float x, float y, string tag = "Untagged")
        => Box(name, x, y, tag, true).gameObject.AddComponent<TriggerEmitter>();

    /// <summary>
    /// With no tag, the draggable is built only from UI&lt;RectTransform&gt; and skips Box. Any
    /// tag, even "Untagged" as Scene233 passes, sends it through Box, which adds a non-trigger
    /// collider with that tag. Example: Draggable("rock", 0, 0, "Enemy") goes through Box, while
    /// Draggable("cheese", 600, 300) does not.
    /// </summary>
    static DraggableItem Draggable(string name, float x, float y, string tag = null)
    {
        var go = tag == null ? UI<RectTransform>(name, null, x, y).gameObject : Box(name, x, y, tag).gameObject;
        return go.AddComponent<DraggableItem>();
    }

    /// <summary>
    /// Makes a bare GameObject named "pos" at (x, y, 0). Tests use it wherever a level field wants
    /// a Transform as a target or reference point.
    /// </summary>
    static Transform Pos(float x, float y)
    {
        var t = Obj("pos").transform;
        t.position = new Vector3(x, y);
        return t;
    }

    /// <summary>
    /// Clicks through Pointer.Click on the component's GameObject instead of calling any handler
    /// directly.
    /// </summary>
    static void Tap(Component c) => Pointer.Click(c.gameObject);

    /// <summary>
    /// Makes n ButtonExtended objects on Images named b0, b1 and so on, spaced 120 units apart
    /// along x from 0. For n = 3 they sit at x = 0, 120 and 240. Callers assign them to level
    /// fields by array index.
    /// </summary>
    static ButtonExtended[] Buttons(int n) => Enumerable.Range(0, n)
        .Select(i => UI<Image>("b" + i, null, i * 120, 0).gameObject.AddComponent<ButtonExtended>()).ToArray();

    [Fact]
    public void Level211HoldingTheFireAmongTheGuysWins()
    {
        Boot("211");
        var fire = UI<Level211_fire>("fire");
        // The fire is made draggable. The four guys are Animators at (200 + i, 100), so the drop
        // point (201, 101) lies among them.
        fire.gameObject.AddComponent<DraggableItem>();
        fire.guys = Enumerable.Range(0, 4).Select(i => UI<Animator>("guy" + i, null, 200 + i, 100).GetComponent<RectTransform>()).ToArray();
        Engine.Step();
        // Passing false leaves the pointer held, so the fire stays among the guys for the whole
        // wait.
        DragTo(fire, 201, 101, false);
        // Right after the drop, the last guy is still expected in "idle". The win is only checked
        // after 5.5 seconds of holding.
        Assert.Equal("idle", fire.guys[3].GetComponent<Animator>().currentState);
        Engine.Wait(5.5f);
        Assert.True(Passed);
    }

    Level213 Scene213()
    {
        // Each player button gets the targets (100, 50) and (200, 50), the angles 0 and 90, and
        // right index 1. T is a local function, so every player receives fresh Pos objects. The
        // zAngles fields, by contrast, all point to one shared array.
        var l = Add<Level213>("Level213");
        l.btnGo = UI<Button>("go");
        l.ball = Obj("ball");
        var b = Buttons(4);
        Transform[] T() => new[] { Pos(100, 50), Pos(200, 50) };
        (l.player1Button, l.player2Button, l.player3Button, l.player4Button) = (b[0], b[1], b[2], b[3]);
        l.player1zAngles = l.player2zAngles = l.player3zAngles = l.player4zAngles = new[] { 0f, 90f };
        (l.player1Targets, l.player2Targets, l.player3Targets, l.player4Targets) = (T(), T(), T(), T());
        // The tests expect one tap per button to reach index 1. Tapping each once wins, and
        // tapping none shows wrong.
        l.player1RightIndex = l.player2RightIndex = l.player3RightIndex = l.player4RightIndex = 1;
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level213TurningEveryFigureRightWins()
    {
        Boot("213");
        var l = Scene213();
        foreach (var b in new[] { l.player1Button, l.player2Button, l.player3Button, l.player4Button }) Tap(b);
        Tap(l.btnGo);
        Engine.Wait(8f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level213WrongFigureShowsWrongAndResets()
    {
        Boot("213");
        var l = Scene213();
        // Pressing go with no figure turned is expected to show wrong within 1.5 seconds.
        Tap(l.btnGo);
        Engine.Wait(1.5f);
        Assert.True(Wrong);
        // Three seconds later the ball is back at the origin and go is interactable again, so the
        // level has reset for another try.
        Engine.Wait(3f);
        Assert.Equal(Vector3.zero, l.ball.transform.position);
        Assert.True(l.btnGo.interactable);
        Assert.False(Passed);
    }

    [Fact]
    public void Level214TappingTheCatWinsAndTheBackgroundStays()
    {
        Boot("214");
        var bg = UI<Level214_bg>("bg", null, 10, 10);
        // The cat is a child of the background, placed 50 units to its right.
        var cat = UI<ButtonExtended>("cat", bg.transform, 50, 0).gameObject.AddComponent<Level214_cat>();
        Engine.Step();
        // The background is moved to (300, 300) and stepped once, and must then be back at (10,
        // 10).
        bg.transform.position = new Vector3(300, 300);
        Engine.Step();
        Assert.Equal(new Vector3(10, 10), bg.transform.position);
        Tap(cat);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    Level215 Scene215()
    {
        // Builds ten buttons plus the timer text and sound used by the three level 215 tests.
        var l = Add<Level215>("Level215");
        l.timerText = UI<TextMeshProUGUI>("timer");
        l.timerSound = Clip();
        l.btns = Buttons(10);
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level215TappingInOrderInTimeWins()
    {
        Boot("215");
        var l = Scene215();
        // Tapping b0 through b9 in array order is the winning order.
        foreach (var b in l.btns) Tap(b);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level215OutOfOrderTapShowsWrongAndShowsAllAgain()
    {
        Boot("215");
        var l = Scene215();
        // Tapping b2 right after b0 skips b1. Wrong shows at once, and b0 must still be active, so
        // all buttons are on show again.
        Tap(l.btns[0]);
        Tap(l.btns[2]);
        Assert.True(Wrong);
        Assert.True(l.btns[0].gameObject.activeSelf);
        Assert.False(Passed);
    }

    [Fact]
    public void Level215TimeRunningOutShowsWrong()
    {
        Boot("215");
        Scene215();
        // With no taps, 5.1 seconds is enough for the timer to run out and show wrong.
        Engine.Wait(5.1f);
        Assert.True(Wrong);
    }

    [Fact]
    public void Level216LightingThePatternWins()
    {
        Boot("216");
        var l = Add<Level216>("Level216");
        l.btns = Buttons(9);
        (l.on, l.off, l.turnOnSound, l.turnOffSound) = (Sprite("on"), Sprite("off"), Clip(), Clip());
        Engine.Step();
        // Buttons 3, 6, 7 and 8 are each tapped once and no others, which is expected to light the
        // winning pattern.
        foreach (var i in new[] { 3, 6, 7, 8 }) Tap(l.btns[i]);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level217CatchingTheMouseWithTheBoxWins()
    {
        Boot("217");
        var l = Add<Level217>("Level217");
        l.cat = Box("cat", 0, 0, "Player").gameObject;
        l.box = Emitter("box", 300, 0);
        l.box.gameObject.AddComponent<DraggableItem>();
        l.mouse = Obj("mouse");
        // The mouse starts inactive, so the check after the cheese drag shows that the drag turned
        // it on.
        l.mouse.SetActive(false);
        l.cheese = Draggable("cheese", 600, 300);
        l.refPoint = Obj("ref").transform;
        Engine.Step();
        // The box leaves (300, 0) to cover the cat at the origin. Then the cheese moves to (600,
        // -100) and the mouse appears. Carrying the box back to (300, 0) is expected to catch the
        // mouse and win.
        DragTo(l.box, 0, 0);
        DragTo(l.cheese, 600, -100);
        Assert.True(l.mouse.activeSelf);
        DragTo(l.box, 300, 0);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    Level218 Scene218(out DraggableItem rock, out DraggableItem shovel)
    {
        var l = Add<Level218>("Level218");
        // The metal detector sits at (600, 0) and these tests never move it. The hole starts
        // inactive beneath the trigger hole area at the origin.
        l.metalDetector = Draggable("detector", 600, 0);
        l.metalSign = Obj("sign");
        l.holeCollider = Emitter("holeArea", 0, 0);
        l.hole = Obj("hole");
        l.hole.SetActive(false);
        // The "Enemy" rock covers the hole area, and the "Player" shovel waits 300 units above it.
        rock = Draggable("rock", 0, 0, "Enemy");
        shovel = Draggable("shovel", 0, 300, "Player");
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level218DiggingWhereTheRockWasWins()
    {
        Boot("218");
        var l = Scene218(out var rock, out var shovel);
        // The rock must be off the area before the shovel lands there. The hole is expected active
        // right after the shovel drop, with no wait.
        DragTo(rock, 0, -300);
        DragTo(shovel, 0, 0);
        Assert.True(l.hole.activeSelf);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level218DiggingAgainShowsOneCorrectMark()
    {
        Boot("218");
        Scene218(out var rock, out var shovel);
        DragTo(rock, 0, -300);
        DragTo(shovel, 0, 0);
        // The shovel is lifted away and dropped on the hole again to repeat the dig. CorrectMarks
        // must still be 1.
        DragTo(shovel, 0, 300);
        DragTo(shovel, 0, 0);
        Engine.Wait(1.5f);
        Assert.Equal(1, CorrectMarks());
    }

    Level219 Scene219()
    {
        var l = Add<Level219>("Level219");
        // The car is a trigger emitter at the origin, and its target lies 500 units below.
        l.car = Emitter("car", 0, 0);
        l.carTarget = Pos(0, -500);
        l.expAnim = Add<Animator>("explosion");
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level219StoppingTheCarWins()
    {
        Boot("219");
        Scene219();
        // A "Player" stopper dragged from (400, 0) onto the car at the start is expected to win.
        DragTo(Draggable("stopper", 400, 0, "Player"), 0, 0);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level219CarLeftAloneExplodes()
    {
        Boot("219");
        var l = Scene219();
        // Left alone, the explosion Animator is in "explosion" by 3 seconds and wrong shows by 4
        // seconds.
        Engine.Wait(3f);
        Assert.Equal("explosion", l.expAnim.currentState);
        Engine.Wait(1f);
        Assert.True(Wrong);
        Assert.False(Passed);
    }

    [Fact]
    public void Level219TouchingTheCarAfterItExplodesDoesNotWin()
    {
        Boot("219");
        Scene219();
        // After 2.6 seconds the stopper is dropped at the car's target (0, -500). Wrong must still
        // appear, and Passed stays false 4 seconds later.
        Engine.Wait(2.6f);
        DragTo(Draggable("stopper", 400, 0, "Player"), 0, -500);
        Engine.Wait(1f);
        Assert.True(Wrong);
        Engine.Wait(4f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level220ThrowingAllThreeApplesWins()
    {
        Boot("220");
        var l = Add<Level220>("Level220");
        // The three buttons act as the apples. Each is tapped once, with no wait between taps, and
        // the win is checked after 7 seconds.
        var b = Buttons(3);
        (l.apple1, l.apple2, l.apple3) = (b[0], b[1], b[2]);
        l.appleTarget = Pos(0, -300);
        l.lionImage = UI<Image>("lion");
        l.lionHit = Obj("hit");
        l.lionSprites = new[] { Sprite("l1"), Sprite("l2"), Sprite("l3") };
        l.motherLion = Obj("mother");
        l.motherLionTarget = Pos(100, 0);
        Engine.Step();
        foreach (var a in b) Tap(a);
        Engine.Wait(7f);
        Assert.True(Passed);
    }

    Level221 Scene221()
    {
        var l = Add<Level221>("Level221");
        // The shell is a "Player" box at (500, 0) carrying a SwipeableItem and an Image.
        l.shell = Box("shell", 500, 0, "Player").gameObject.AddComponent<SwipeableItem>();
        l.shell.gameObject.AddComponent<Image>();
        l.rabbitImage = UI<Image>("rabbit", null, 0, 150);
        l.rabbit = l.rabbitImage.transform;
        // The rabbit Image at (0, 150) also carries a TriggerEmitter and a trigger BoxCollider2D.
        // Its target (1500, 150) and kapTarget (1500, 0) lie far to the right.
        l.rabbitTE = l.rabbit.gameObject.AddComponent<TriggerEmitter>();
        l.rabbit.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        l.rabbitSuprised = Sprite("surprised");
        l.rabbitTarget = Pos(1500, 150);
        l.kap = Pos(500, 0);
        l.kapTarget = Pos(1500, 0);
        l.slideSound = Clip();
        Engine.Step();
        return l;
    }

    /// <summary>
    /// Presses at the component's position, drags 80 units straight up and releases there. For the
    /// shell at (500, 0) the pointer goes from (500, 0) to (500, 80).
    /// </summary>
    static void SwipeUp(Component c)
    {
        Vector2 p = c.transform.position;
        Pointer.Press(c.gameObject, p);
        Pointer.Drag(p + new Vector2(0, 80));
        Pointer.Release(p + new Vector2(0, 80));
    }

    [Fact]
    public void Level221SwipingTheShellIntoTheRabbitsWayWins()
    {
        Boot("221");
        var l = Scene221();
        // A swipe at 0.4 seconds is timely. The rabbit turns surprised within 2 seconds, Wrong is
        // still false at 3.8 seconds, and Passed is true by about 7.3 seconds.
        Engine.Wait(0.4f);
        SwipeUp(l.shell);
        Engine.Wait(2f);
        Assert.Equal(l.rabbitSuprised, l.rabbitImage.sprite);
        Engine.Wait(1.8f);
        Assert.False(Wrong);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level221RabbitReachingItsTargetShowsWrong()
    {
        Boot("221");
        Scene221();
        // With no swipe, the rabbit reaches its target and wrong shows within 2.1 seconds.
        Engine.Wait(2.1f);
        Assert.True(Wrong);
        Assert.False(Passed);
    }

    [Fact]
    public void Level221ATimelySwipeWinsInTheRoundAfterALateOne()
    {
        Boot("221");
        var l = Scene221();
        // A swipe at 1.5 seconds is too late, and wrong still shows by 2.1 seconds. About 3.1
        // seconds later Wrong is false again, so a new round has begun. A swipe made right then
        // wins within 8 seconds.
        Engine.Wait(1.5f);
        SwipeUp(l.shell);
        Engine.Wait(0.6f);
        Assert.True(Wrong);
        Engine.Wait(3.1f);
        Assert.False(Wrong);
        SwipeUp(l.shell);
        Engine.Wait(8f);
        Assert.True(Passed);
    }

    Level222 Scene222()
    {
        var l = Add<Level222>("Level222");
        l.btn = Buttons(1)[0];
        (l.stoneStartPos, l.stoneStartPosLow, l.stoneTargetPos) = (Pos(0, 0), Pos(0, -50), Pos(800, 0));
        // The stone prefab gets an inactive child named "burning". Smoke and explosion come from
        // their own prefabs.
        l.stonePrefab = Engine.NewPrefab("stone").transform;
        Obj("burning", l.stonePrefab).SetActive(false);
        l.expPrefab = Engine.NewPrefab("exp").transform;
        l.expSmokePrefab = Engine.NewPrefab("smoke").transform;
        l.catapult = UI<Image>("catapult");
        l.catapultSprites = new[] { Sprite("c0"), Sprite("c1") };
        // The torch is a trigger emitter at (0, 300). The ruined castle and the fire start
        // inactive, so the assertions on them show changes.
        l.torch = Emitter("torch", 0, 300);
        (l.castle, l.castleDestroyed, l.fire) = (Obj("castle"), Obj("ruin"), Obj("fire"));
        l.castleDestroyed.SetActive(false);
        l.fire.SetActive(false);
        (l.throwSound, l.hitSound, l.collapseSound) = (Clip(), Clip(), Clip());
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level222ShootingAFlamedStoneBringsTheCastleDown()
    {
        Boot("222");
        var l = Scene222();
        // A "Player" flame dragged onto the torch turns the fire on before the catapult button is
        // tapped.
        DragTo(Draggable("flame", 300, 300, "Player"), 0, 300);
        Assert.True(l.fire.activeSelf);
        Tap(l.btn);
        Engine.Wait(1.5f);
        Assert.True(l.castleDestroyed.activeSelf);
        Engine.Wait(4f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level222UnflamedShotOnlySmokesAndReloads()
    {
        Boot("222");
        var l = Scene222();
        Tap(l.btn);
        Engine.Wait(1f);
        // Without the flame, a "smoke(Clone)" object exists one second after the shot. The
        // catapult is back on its first sprite, the castle is still active, and the level is not
        // passed.
        Assert.NotNull(GameObject.Find("smoke(Clone)"));
        Assert.Equal(l.catapultSprites[0], l.catapult.sprite);
        Assert.True(l.castle.activeSelf);
        Engine.Wait(4f);
        Assert.False(Passed);
    }

    Level223 Scene223()
    {
        var l = Add<Level223>("Level223");
        // The man is a trigger emitter at the origin with his Image on the same object.
        l.man = Emitter("man", 0, 0);
        l.manImage = l.man.gameObject.AddComponent<Image>();
        l.manAwakeSprite = Sprite("awake");
        (l.dream, l.sleep) = (Obj("dream"), Obj("sleep"));
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level223WakingTheManWins()
    {
        Boot("223");
        var l = Scene223();
        // The awake sprite must be set as soon as the clock lands, before any wait.
        DragTo(Draggable("clock", 400, 0, "Player"), 0, 0);
        Assert.Equal(l.manAwakeSprite, l.manImage.sprite);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level223TouchingTheManAgainShowsOneCorrectMark()
    {
        Boot("223");
        Scene223();
        var clock = Draggable("clock", 400, 0, "Player");
        // The clock is dropped, lifted away and dropped again. The second touch must not add a
        // second correct mark.
        DragTo(clock, 0, 0);
        DragTo(clock, 400, 0);
        DragTo(clock, 0, 0);
        Engine.Wait(1.5f);
        Assert.Equal(1, CorrectMarks());
    }

    Level224 Scene224()
    {
        var l = Add<Level224>("Level224");
        var b = Buttons(3);
        (l.getRichButton, l.growHornButton, l.growTailButton) = (b[0], b[1], b[2]);
        l.geine = Obj("genie").transform;
        // The wish text sits at (0, 300), black. Its AudioSource and the Level224_1 rubbing
        // component are on the same object, and rub.richText starts inactive.
        l.t = UI<TextMeshProUGUI>("wish", null, 0, 300);
        l.t.color = Color.black;
        l.t.gameObject.AddComponent<AudioSource>();
        var rub = l.t.gameObject.AddComponent<Level224_1>();
        rub.richText = Obj("rich");
        rub.richText.SetActive(false);
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level224RubbingTheWishAwayThenGettingRichWins()
    {
        Boot("224");
        var l = Scene224();
        // Rubbing is made of 160 drags that alternate x between 0 and 40 (i % 2 * 40), with one
        // frame after each. After release the wish object must be inactive.
        Pointer.Press(l.t.gameObject, new Vector2(0, 300));
        for (int i = 0; i < 160; i++)
        {
            Pointer.Drag(new Vector2(i % 2 * 40, 300));
            Engine.Step();
        }
        Pointer.Release(new Vector2(0, 300));
        Assert.False(l.t.gameObject.activeSelf);
        Tap(l.getRichButton);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level224GettingRichWithTheWishStillThereShowsWrong()
    {
        Boot("224");
        var l = Scene224();
        // Tapping get-rich while the wish is still active shows wrong at once.
        Tap(l.getRichButton);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    Level225 Scene225()
    {
        var l = Add<Level225>("Level225");
        l.cloudImage = UI<Image>("cloud");
        // The cloud is both a ButtonExtended and a DraggableItem on one Image, and rain is its
        // inactive child. The boy sprites are umbrella at index 0 and wet at index 1. The boy
        // starts with no sprite, and the spit starts inactive at the origin.
        l.cloud = l.cloudImage.gameObject.AddComponent<ButtonExtended>();
        l.cloud.gameObject.AddComponent<DraggableItem>();
        l.rain = Obj("rain", l.cloud.transform);
        l.rain.SetActive(false);
        l.rainRef = Pos(300, 0);
        l.lamaImage = UI<Image>("lama", null, -300, 0);
        l.lama = l.lamaImage.gameObject.AddComponent<ButtonExtended>();
        l.boyImage = UI<Image>("boy", null, 400, 0);
        l.cloudSprites = Enumerable.Range(0, 5).Select(i => Sprite("c" + i)).ToArray();
        l.boySprites = new[] { Sprite("umbrella"), Sprite("wet") };
        l.spit = Obj("spit");
        l.spit.SetActive(false);
        (l.spitTarget1, l.spitTarget2) = (Pos(0, -300), Pos(400, 0));
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level225RainThenSpitAtTheOpenUmbrellaWins()
    {
        Boot("225");
        var l = Scene225();
        // Five taps on the cloud turn on the rain. Dragging the cloud over the boy at (400, 0)
        // gives him the umbrella sprite. The llama's spit then makes him wet within a second.
        for (int i = 0; i < 5; i++) Tap(l.cloud);
        Assert.True(l.rain.activeSelf);
        DragTo(l.cloud, 400, 0);
        Assert.Equal(l.boySprites[0], l.boyImage.sprite);
        Tap(l.lama);
        Engine.Wait(1f);
        Assert.Equal(l.boySprites[1], l.boyImage.sprite);
        Engine.Wait(4f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level225SpittingBeforeTheUmbrellaMisses()
    {
        Boot("225");
        var l = Scene225();
        // Spitting before the umbrella leaves the spit inactive at the origin after a second, and
        // the boy still has no sprite.
        Tap(l.lama);
        Engine.Wait(1f);
        Assert.False(l.spit.activeSelf);
        Assert.Equal(Vector3.zero, l.spit.transform.position);
        Assert.Null(l.boyImage.sprite);
    }

    [Fact]
    public void Level225TappingTheLlamaTwiceDuringTheSpitWinsOnce()
    {
        Boot("225");
        var l = Scene225();
        for (int i = 0; i < 5; i++) Tap(l.cloud);
        DragTo(l.cloud, 400, 0);
        Tap(l.lama);
        Engine.Wait(0.3f);
        // A second llama tap 0.3 seconds into the spit must still give one correct mark.
        Tap(l.lama);
        Engine.Wait(2f);
        Assert.Equal(1, CorrectMarks());
    }

    Level227 Scene227()
    {
        var l = Add<Level227>("Level227");
        var b = Buttons(3);
        (l.plus, l.minus, l.submit) = (b[0], b[1], b[2]);
        l.inputField = UI<TextMeshProUGUI>("count");
        // teeth is an empty array, so only plus, minus and submit change or check the count.
        l.teeth = new ButtonExtended[0];
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level227CountingTwelveWins()
    {
        Boot("227");
        var l = Scene227();
        // Thirteen pluses and one minus must give "12", so the count starts at 0: 0 + 13 - 1 = 12.
        for (int i = 0; i < 13; i++) Tap(l.plus);
        Tap(l.minus);
        Assert.Equal("12", l.inputField.text);
        Tap(l.submit);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level227WrongCountShowsWrong()
    {
        Boot("227");
        var l = Scene227();
        // Submitting a count of 1 shows wrong at once.
        Tap(l.plus);
        Tap(l.submit);
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    Level228 Scene228()
    {
        var l = Add<Level228>("Level228");
        // The level object carries its own AudioSource and Animator. The test checks that
        // Animator's state, and the two is a draggable trigger emitter at (0, 300).
        l.gameObject.AddComponent<AudioSource>();
        l.gameObject.AddComponent<Animator>();
        l.startButton = UI<Button>("start");
        l.two = Emitter("two", 0, 300);
        l.two.gameObject.AddComponent<DraggableItem>();
        l.lapText = UI<TextMeshProUGUI>("lap");
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level228DraggingTheTwoBeforeTheFirstLapWins()
    {
        Boot("228");
        var l = Scene228();
        // The two is dropped onto a plain box named "track" at (300, 0). After that the lap text
        // starts with "2/2 ".
        Box("track", 300, 0);
        DragTo(l.two, 300, 0);
        Assert.StartsWith("2/2 ", l.lapText.text);
        Tap(l.startButton);
        Assert.Equal("anim", l.GetComponent<Animator>().currentState);
        // The test calls Lap1Completed directly once the Animator is in "anim". With the two
        // already placed, that first lap wins.
        l.Lap1Completed();
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level228RunningBothLapsShowsWrongAndResets()
    {
        Boot("228");
        var l = Scene228();
        Tap(l.startButton);
        // Without the two, the first lap moves the text to "2/2 " and the second lap shows wrong.
        // After 3.5 seconds the text is back to "1/2 " and the Animator is "idle".
        l.Lap1Completed();
        Assert.StartsWith("2/2 ", l.lapText.text);
        l.Lap2Completed();
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.StartsWith("1/2 ", l.lapText.text);
        Assert.Equal("idle", l.GetComponent<Animator>().currentState);
        Assert.False(Passed);
    }

    Level229 Scene229()
    {
        var l = Add<Level229>("Level229");
        l.ses = Clip();
        l.allBallsT = Obj("balls").transform;
        // Ten inactive balls sit under allBallsT, and the button groups overlap. button4 covers
        // balls 0 to 5, button2_1 covers 4 to 6, button2_2 covers 6 and 7, button1_1 covers 8, and
        // button1_2 covers 8 and 9. B maps index lists to ball objects.
        var balls = Enumerable.Range(0, 10).Select(i => Obj("ball" + i, l.allBallsT)).ToArray();
        foreach (var b in balls) b.SetActive(false);
        GameObject[] B(params int[] i) => i.Select(n => balls[n]).ToArray();
        (l.b4Balls, l.b21Balls, l.b22Balls, l.b11Balls, l.b12Balls) = (B(0, 1, 2, 3, 4, 5), B(4, 5, 6), B(6, 7), B(8), B(8, 9));
        var btns = Buttons(5);
        (l.button4, l.button2_1, l.button2_2, l.button1_1, l.button1_2) = (btns[0], btns[1], btns[2], btns[3], btns[4]);
        Engine.Step();
        return l;
    }

    /// <summary>
    /// Taps the buttons in the given order and waits 1.7 seconds after each tap before the next.
    /// </summary>
    static void TapAll229(Level229 l, params ButtonExtended[] order)
    {
        foreach (var b in order)
        {
            Tap(b);
            Engine.Wait(1.7f);
        }
    }

    [Fact]
    public void Level229LightingEveryBallWins()
    {
        Boot("229");
        var l = Scene229();
        TapAll229(l, l.button4, l.button2_1, l.button2_2, l.button1_1, l.button1_2);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level229WrongOrderLeavesABallDarkAndResets()
    {
        Boot("229");
        var l = Scene229();
        // After this order, ball 9 is still dark once all five taps are done, and wrong shows.
        // Three seconds later button4 is interactable and ball 0 is off again, so the level has
        // reset.
        TapAll229(l, l.button1_2, l.button1_1, l.button4, l.button2_1, l.button2_2);
        Assert.False(l.allBallsT.GetChild(9).gameObject.activeSelf);
        Assert.True(Wrong);
        Engine.Wait(3f);
        Assert.True(l.button4.interactable);
        Assert.False(l.allBallsT.GetChild(0).gameObject.activeSelf);
        Assert.False(Passed);
    }

    Level230 Scene230()
    {
        var l = Add<Level230>("Level230");
        var b = Buttons(5);
        (l.blue, l.green, l.red, l.yellow, l.watchBtn) = (b[0], b[1], b[2], b[3], b[4]);
        // All four colours share one pair of sprites, off and lit. The setup taps watch and waits
        // 4.5 seconds before returning, so every test starts after the shown sequence.
        l.blueSprites = l.greenSprites = l.redSprites = l.yellowSprites = new[] { Sprite("off"), Sprite("lit") };
        l.sesler = new[] { Clip(), Clip(), Clip(), Clip() };
        Engine.Step();
        Tap(l.watchBtn);
        Engine.Wait(4.5f);
        return l;
    }

    [Fact]
    public void Level230RepeatingTheShownColoursWins()
    {
        Boot("230");
        var l = Scene230();
        // The repeated sequence is yellow, blue, red, red, green.
        foreach (var b in new[] { l.yellow, l.blue, l.red, l.red, l.green }) Tap(b);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level230WrongColoursShowWrong()
    {
        Boot("230");
        var l = Scene230();
        // Swapping the first two colours of that sequence shows wrong within half a second.
        foreach (var b in new[] { l.blue, l.yellow, l.red, l.red, l.green }) Tap(b);
        Engine.Wait(0.5f);
        Assert.True(Wrong);
        Engine.Wait(4f);
        Assert.False(Passed);
    }

    Level231 Scene231()
    {
        var l = Add<Level231>("Level231");
        l.star = Draggable("star", 0, 0);
        l.star.gameObject.AddComponent<Image>();
        // startMinPos sits at y = 300. The branch (dal) is a separate draggable at (500, 0).
        l.startMinPos = Pos(0, 300);
        l.starSwiped = Obj("swiped");
        l.starSwiped.SetActive(false);
        (l.horseSadEye, l.horseHappyEye, l.backWing, l.frontWing) = (UI<Image>("sad"), UI<Image>("happy"), UI<Image>("back"), UI<Image>("front"));
        l.dal = Draggable("branch", 500, 0);
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level231SwipingTheStarUpWins()
    {
        Boot("231");
        var l = Scene231();
        // Dropping the star at y = 400, above startMinPos, turns on starSwiped at once.
        DragTo(l.star, 0, 400);
        Assert.True(l.starSwiped.activeSelf);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level231TheBranchGoesBackAndALowStarDoesNothing()
    {
        Boot("231");
        var l = Scene231();
        // The dragged branch must be back at (500, 0) by the end of the wait. A star dropped at y
        // = 200, below 300, leaves starSwiped inactive and the level unpassed.
        DragTo(l.dal, 500, 400);
        DragTo(l.star, 0, 200);
        Engine.Wait(4.5f);
        Assert.Equal(new Vector3(500, 0), l.dal.transform.position);
        Assert.False(l.starSwiped.activeSelf);
        Assert.False(Passed);
    }

    /// <summary>Tubes side by side, each given as its layer sprites bottom to top, "-" for an empty layer.</summary>
    Level233 Scene233(params string[] layers)
    {
        // Each tube is a draggable at x = t * 300, tagged "Untagged" so it goes through Box, and
        // then made a trigger. Each space-separated name becomes a child Image using the sprite of
        // that name. A "-" child has alpha 0 and the others alpha 1. S builds three sprites per
        // colour, such as blue0 to blue2.
        var l = Add<Level233>("Level233");
        l.ses = Clip();
        Sprite[] S(string c) => Enumerable.Range(0, 3).Select(i => Sprite(c + i)).ToArray();
        (l.blueSprites, l.redSprites, l.yellowSprites) = (S("blue"), S("red"), S("yellow"));
        l.tubes = layers.Select((names, t) =>
        {
            var tube = Draggable("tube" + t, t * 300, 0, "Untagged");
            tube.GetComponent<BoxCollider2D>().isTrigger = true;
            foreach (var n in names.Split(' '))
            {
                var im = UI<Image>(n, tube.transform);
                im.sprite = Sprite(n);
                im.color = new Color(1, 1, 1, n == "-" ? 0 : 1);
            }
            return tube;
        }).ToArray();
        // A TriggerEmitter goes onto each tube after all tubes exist, so tEmitters[i] belongs to
        // tubes[i].
        l.tEmitters = l.tubes.Select(t => t.gameObject.AddComponent<TriggerEmitter>()).ToArray();
        Engine.Step();
        return l;
    }

    /// <summary>Carries tube from over tube to, which tilts it, and back.</summary>
    static void Tilt(Level233 l, int from, int to)
    {
        // Presses the tube at home, drags it over tube to at x = to * 300, holds three frames,
        // drags it home, then releases. Tilt(l, 0, 2) moves the pointer (0, 0) to (600, 0) to (0,
        // 0).
        var tube = l.tubes[from];
        Vector2 home = tube.transform.position;
        Pointer.Press(tube.gameObject, home);
        Pointer.Drag(new Vector2(to * 300, 0));
        Engine.Step(3);
        Pointer.Drag(home);
        Engine.Step(2);
        Pointer.Release(home);
        Engine.Step(2);
    }

    [Fact]
    public void Level233SortingTheColoursWins()
    {
        Boot("233");
        // The tubes start as blue, blue, red; red, red, blue; and empty. Read as pouring top
        // layers: 0 into 2 moves the red, 1 into 0 moves the blue, and 2 into 1 returns the red.
        // That leaves one all-blue and one all-red tube.
        var l = Scene233("blue0 blue1 red2", "red0 red1 blue2", "- - -");
        foreach (var (from, to) in new[] { (0, 2), (1, 0), (2, 1) })
            Tilt(l, from, to);
        Engine.Wait(4f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level233TiltingAnEmptyTubeOverAnotherPoursNothing()
    {
        Boot("233");
        var l = Scene233("blue0 - -", "- - -");
        // Tube 1 is empty, so after tilting it over tube 0, tube 0's second layer (child 1) must
        // still have alpha 0.
        Tilt(l, 1, 0);
        Assert.Equal(0, l.tubes[0].transform.GetChild(1).GetComponent<Image>().color.a);
    }

    [Fact]
    public void Level233PouringBackAndForthAfterSortingShowsOneCorrectMark()
    {
        Boot("233");
        // Tube 0's third blue sits alone in tube 2. Pouring 2 into 0 sorts it, and the extra
        // back-and-forth pours must still leave one correct mark.
        var l = Scene233("blue0 blue1 -", "red0 red1 red2", "blue2 - -");
        Tilt(l, 2, 0);
        Tilt(l, 0, 2);
        Tilt(l, 2, 0);
        Engine.Wait(1f);
        Assert.Equal(1, CorrectMarks());
    }

    Level234 Scene234()
    {
        var l = Add<Level234>("Level234");
        // The girl is a "Player" box with an Image. Her sprites are jump at index 0, fallen at
        // index 1 and safe at index 2. The trampoline emitter is far off at (1000, 0), the
        // mattress is a draggable emitter at (400, -150), and the floor emitter is at (0, -200).
        l.girl = Box("girl", 0, 0, "Player").gameObject.AddComponent<Image>();
        l.girlSprites = new[] { Sprite("jump"), Sprite("fallen"), Sprite("safe") };
        l.tramTE = Emitter("trampoline", 1000, 0);
        l.mattTE = Emitter("mattress", 400, -150);
        l.mattDI = l.mattTE.gameObject.AddComponent<DraggableItem>();
        l.floorTE = Emitter("floor", 0, -200);
        (l.failSound, l.ses) = (Clip(), Clip());
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level234CatchingTheGirlOnTheMattressWins()
    {
        Boot("234");
        var l = Scene234();
        // The mattress moves under the girl to (0, -150), above the floor's y of -200. By 2.5
        // seconds she shows the safe sprite.
        DragTo(l.mattDI, 0, -150);
        Engine.Wait(2.5f);
        Assert.Equal(l.girlSprites[2], l.girl.sprite);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level234GirlHittingTheFloorShowsWrongAndResetsForAnotherTry()
    {
        Boot("234");
        var l = Scene234();
        // Without the mattress she shows the fallen sprite and wrong by 2.5 seconds. Three seconds
        // later she is back on the jump sprite at x = 0, partway up, and a mattress placed then
        // still wins.
        Engine.Wait(2.5f);
        Assert.Equal(l.girlSprites[1], l.girl.sprite);
        Assert.True(Wrong);
        Engine.Wait(3f);
        Assert.Equal(l.girlSprites[0], l.girl.sprite);
        // Back at the start and bouncing up again from there.
        Assert.Equal(0f, l.girl.transform.position.x);
        Assert.InRange(l.girl.transform.position.y, 1f, 200f);
        Assert.False(Passed);
        DragTo(l.mattDI, 0, -150);
        Engine.Wait(6f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level234MovingTheMattressAfterTheCatchWinsOnce()
    {
        Boot("234");
        var l = Scene234();
        // The mattress stays held. After the catch it is moved away and back, and only one correct
        // mark may result.
        DragTo(l.mattDI, 0, -150, release: false);
        Engine.Wait(2.5f);
        Pointer.Drag(new Vector2(400, -150));
        Engine.Step(3);
        Pointer.Drag(new Vector2(0, -150));
        Engine.Step(3);
        Engine.Wait(1f);
        Assert.Equal(1, CorrectMarks());
    }

    [Fact]
    public void Level235TiltingTheBallIntoTheCandyWins()
    {
        Boot("235");
        var l = Add<Level235>("Level235");
        l.candy = Emitter("candy", 300, 0);
        l.candySound = Clip();
        // The ball is a "Player" box with a Rigidbody2D. No level field refers to it.
        Box("ball", 0, 0, "Player").gameObject.AddComponent<Rigidbody2D>();
        Engine.Step();
        // Setting acceleration to (1, 0, 0) points toward positive x, where the candy sits at
        // (300, 0). The ball then has ten seconds to reach it.
        Input.acceleration = new Vector3(1, 0, 0);
        Engine.Wait(10f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level212SpringStretchesToItsDraggedTarget()
    {
        Boot("212");
        var spring = UI<Level212_yay>("spring", null, 0, -100);
        spring.target = Draggable("weight", 0, 50).GetComponent<RectTransform>();
        Engine.Step();
        // The weight starts 150 above the spring's y of -100. Dragged to y = 250, the gap is 250 -
        // (-100) = 350, which must be the spring's height.
        DragTo(spring.target, 0, 250);
        Assert.Equal(350, spring.GetComponent<RectTransform>().sizeDelta.y);
    }

    Level236 Scene236()
    {
        var l = Add<Level236>("Level236");
        l.mountain = Draggable("mountain", 0, 0);
        // The cat is a child of the mountain at (0, 60), so moving the mountain moves the cat.
        // successPos is at (300, 0).
        l.cat = UI<RectTransform>("cat", l.mountain.transform, 0, 60);
        l.btn = UI<Button>("jump", null, 0, -400);
        l.successPos = Pos(300, 0);
        l.fallJumpPos = new[] { Pos(0, -200), Pos(0, -600) };
        l.successJumpPos = new[] { Pos(500, 200), Pos(700, 100) };
        (l.fallSound, l.jumpSound) = (Clip(), Clip());
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level236JumpingFromCloseEnoughWins()
    {
        Boot("236");
        var l = Scene236();
        // Moving the mountain to (400, 0) puts the cat at (400, 60), near enough to successPos for
        // the jump to win.
        DragTo(l.mountain, 400, 0);
        Tap(l.btn);
        Engine.Wait(5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level236JumpingTooFarFallsAndResets()
    {
        Boot("236");
        var l = Scene236();
        // Jumping from the start falls, and wrong shows by 1.6 seconds. Three seconds later the
        // cat is back at (0, 60), the button is interactable and the mountain is draggable again.
        Tap(l.btn);
        Engine.Wait(1.6f);
        Assert.True(Wrong);
        Engine.Wait(3f);
        Assert.Equal(new Vector3(0, 60), l.cat.position);
        Assert.True(l.btn.interactable && l.mountain.enabled);
        Assert.False(Passed);
    }

    Level237 Scene237()
    {
        var l = Add<Level237>("Level237");
        l.fish = Box("fish", 600, 0).transform;
        l.catMouth = Pos(300, 0);
        // The cat is a draggable emitter at (300, -300) whose collider starts disabled. The fish
        // is at (600, 0), the dog at (-300, 0), and the bone a draggable at (-300, 300).
        l.cat = Emitter("cat", 300, -300).gameObject.AddComponent<DraggableItem>();
        l.cat.GetComponent<BoxCollider2D>().enabled = false;
        l.cat.gameObject.AddComponent<AudioSource>();
        l.cat.gameObject.AddComponent<Image>();
        l.dog = UI<RectTransform>("dog", null, -300, 0);
        l.bone = Draggable("bone", -300, 300).GetComponent<RectTransform>();
        l.eyes = new[] { UI<RectTransform>("eye0", null, -320, 20), UI<RectTransform>("eye1", null, -280, 20) };
        l.dogDizzy = Obj("dizzy");
        l.dogDizzy.SetActive(false);
        (l.catchSound, l.eatSound, l.dizzySound) = (Clip(), Clip(), Clip());
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level237ShakingTheBoneThenTakingTheFishWins()
    {
        Boot("237");
        var l = Scene237();
        // Shaking the bone means 220 drags alternating x between -300 and -240, with one frame
        // after each. After release the dog is dizzy, and then the cat can carry off the fish.
        Pointer.Press(l.bone.gameObject, new Vector2(-300, 300));
        for (int i = 0; i < 220; i++)
        {
            Pointer.Drag(new Vector2(-300 + i % 2 * 60, 300));
            Engine.Step();
        }
        Pointer.Release(new Vector2(-300, 300));
        Assert.True(l.dogDizzy.activeSelf);
        DragTo(l.cat, 600, 0);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level237TakingTheCatPastTheDogShowsWrongAndResets()
    {
        Boot("237");
        var l = Scene237();
        // The cat is held at the fish while the dog is alert, and wrong shows within 1.5 seconds.
        // After release and 3 seconds, the cat and the dog are both back at their starting
        // positions.
        DragTo(l.cat, 600, 0, false);
        Engine.Wait(1.5f);
        Assert.True(Wrong);
        Pointer.Release(new Vector2(600, 0));
        Engine.Wait(3f);
        Assert.Equal(new Vector3(300, -300), l.cat.transform.position);
        Assert.Equal(new Vector3(-300, 0), l.dog.position);
        Assert.False(Passed);
    }

    [Fact]
    public void Level238LayingThePathWins()
    {
        Boot("238");
        var l = Add<Level238>("Level238");
        l.gameObject.AddComponent<AudioSource>();
        l.ses = Clip();
        (l.car1, l.car2) = (Pos(1250, 0), Pos(-500, 100));
        l.path = Draggable("path", 0, -400);
        l.pathPos = Pos(300, 0);
        (l.man, l.manNextPos, l.car1Pos, l.car2Pos) = (Pos(300, -200), Pos(300, 200), Pos(900, 0), Pos(-300, 100));
        Engine.Step();
        // The path is dropped at (310, 10), 10 units off in each axis, and must end exactly on
        // pathPos (300, 0).
        DragTo(l.path, 310, 10);
        Assert.Equal(new Vector3(300, 0), l.path.transform.position);
        Engine.Wait(7f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level239PoppingTheBalloonThenFryingTheEggWins()
    {
        Boot("239");
        var l = Add<Level239>("Level239");
        l.knife = Emitter("knife", 0, 0);
        l.tava = Emitter("pan", 0, -400);
        l.chicken = UI<Image>("chicken", null, 400, 0);
        l.chickenScaredSprite = Sprite("scared");
        l.egg = Draggable("egg", 400, -100, "Enemy").gameObject;
        l.egg.SetActive(false);
        (l.eggShell, l.omelette) = (Obj("shell"), Obj("omelette"));
        (l.baloonExplodeSound, l.eggExposedSpund, l.eggBreakSound) = (Clip(), Clip(), Clip());
        // The "Player" balloon carries an inactive "pop" child. Dropping it on the knife at the
        // origin makes the "Enemy" egg appear within 1.2 seconds, and the egg dropped on the pan
        // at (0, -400) turns on the omelette.
        var balloon = Draggable("balloon", 0, 300, "Player");
        Obj("pop", balloon.transform).SetActive(false);
        Engine.Step();
        DragTo(balloon, 0, 0);
        Engine.Wait(1.2f);
        Assert.True(l.egg.activeSelf);
        DragTo(l.egg.transform, 0, -400);
        Assert.True(l.omelette.activeSelf);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level240GivingTheBabyTheBalloonWins()
    {
        Boot("240");
        var l = Add<Level240>("Level240");
        l.gameObject.AddComponent<AudioSource>();
        l.smileSound = Clip();
        l.cryFX = Obj("cry");
        l.balloon = Draggable("balloon", 500, 0);
        l.balloonPos = Pos(50, 50);
        l.baby = UI<Image>("baby");
        l.babyHappySprite = Sprite("happy");
        Engine.Step();
        // The balloon dropped at (60, 0), near balloonPos (50, 50), must switch the baby to the
        // happy sprite at once.
        DragTo(l.balloon, 60, 0);
        Assert.Equal(l.babyHappySprite, l.baby.sprite);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }
}
