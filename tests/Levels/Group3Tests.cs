/*
 * Unity scene tests for levels 160 to 210, each building a small scene of its own and then acting
 * on it the way a player would. Lv boots a level and attaches its component, and Fill supplies
 * objects for the public references a test does not set by hand. Piece, Spot and At build
 * draggable pieces, trigger targets and bare position markers. Tests drag, click, swipe, tilt or
 * shake through the simulated engine, wait out the level's timing, and assert Passed or Wrong.
 * Per-level SceneNNN helpers share one setup between a winning test and a losing test.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Group3Tests : LevelTest
{
    /// <summary>
    /// Boots the level by its code string, then adds the level component T to an object named
    /// "level" and returns it, so a test can set fields before the first Engine.Step.
    /// </summary>
    T Lv<T>(string code) where T : Component
    {
        Boot(code);
        return Add<T>("level");
    }

    /// <summary>Gives every empty GameObject, Sprite and component field an object of its own, named for the field.</summary>
    static T Fill<T>(T c) where T : Component
    {
        // Reads public fields only, so private references are left alone, and so are array and
        // list fields, because their types are neither GameObject, Sprite nor a Component; tests
        // set those by hand.
        foreach (var f in typeof(T).GetFields())
        {
            // A field that already holds a live object is kept, so a test must assign its own
            // references before calling Fill. Unity's overloaded null check also makes a destroyed
            // object count as empty here.
            if (f.GetValue(c) is Object o && o != null) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.transform));
            else if (f.FieldType == typeof(Sprite)) f.SetValue(c, Sprite(f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
            {
                // Each component field gets a fresh child object named after the field and given a
                // RectTransform, so UI-type references have a rect to work with.
                var go = Obj(f.Name, c.transform, typeof(RectTransform));
                // If the field type is Transform or RectTransform, the new object already carries
                // that component, so it is fetched rather than added a second time.
                f.SetValue(c, go.GetComponent(f.FieldType) ?? go.AddComponent(f.FieldType));
            }
        }
        return c;
    }

    /// <summary>A draggable piece with a trigger emitter and a collider.</summary>
    static TriggerEmitter Piece(string name, float x, float y)
    {
        // Three components share one object: the level sees the trigger events, the player drags
        // it, and the collider makes those events happen.
        var t = UI<TriggerEmitter>(name, null, x, y);
        t.gameObject.AddComponent<DraggableItem>();
        t.gameObject.AddComponent<BoxCollider2D>();
        return t;
    }

    /// <summary>
    /// A trigger collider used as a drop target. The tag defaults to "Untagged", and some tests
    /// pass "Player" where the level checks the tag.
    /// </summary>
    static BoxCollider2D Spot(string name, float x, float y, string tag = "Untagged")
    {
        var c = UI<BoxCollider2D>(name, null, x, y);
        c.isTrigger = true;
        c.gameObject.tag = tag;
        return c;
    }

    /// <summary>
    /// A bare transform used only for its position, such as a home or target point.
    /// </summary>
    static Transform At(float x, float y) => UI<Transform>("at", null, x, y);

    /// <summary>
    /// The press always starts at screen point (500, 500), whatever the component's position. The
    /// drag and release land at that point plus (dx, dy), so Swipe(c, 0, 200) ends at (500, 700).
    /// One step after the press and two after the drag give the level frames to read each phase.
    /// </summary>
    static void Swipe(Component c, float dx, float dy)
    {
        Pointer.Press(c.gameObject, new Vector2(500, 500));
        Engine.Step();
        Pointer.Drag(new Vector2(500 + dx, 500 + dy));
        Engine.Step(2);
        Pointer.Release(new Vector2(500 + dx, 500 + dy));
        Engine.Step();
    }

    /// <summary>
    /// The "MainCamera" tag is what Unity's Camera.main looks up, and the swipe tests for levels
    /// 169 and 170 create it before their first step.
    /// </summary>
    static void MainCamera() => Obj("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";

    [Fact]
    public void Level160SnappingBothWheelsWins()
    {
        // An empty items array and set positions are assigned before Fill, so Fill leaves them as
        // they are.
        var l = Lv<Level160>("160");
        l.gameObject.AddComponent<AudioSource>();
        l.items = new DraggableItem[0];
        l.circle1 = Piece("c1", -300, 0);
        l.circle2 = Piece("c2", 300, 0);
        // Each home marker sits where its wheel starts, and the two Player-tagged spots sit 400
        // units above the wheels.
        l.circle1Pos = At(-300, 0);
        l.circle2Pos = At(300, 0);
        Fill(l);
        Spot("t1", -300, 400, "Player");
        Spot("t2", 300, 400, "Player");
        // One step lets the level start before any drag.
        Engine.Step();
        DragTo(l.circle1, -300, 400);
        DragTo(l.circle2, 300, 400);
        // The 4.5-second wait covers the delay between the last snap and the pass.
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level162PushingAllPiecesOutPlaysAnimAndItsEventWins()
    {
        // The Animator sits on the level object itself, so its currentState shows what the level
        // played.
        var l = Lv<Level162>("162");
        var anim = l.gameObject.AddComponent<Animator>();
        l.leftOutPos = -300;
        l.rightOutPos = 300;
        // Fill runs after the out positions are set, and it creates the four piece rects that get
        // draggables next.
        Fill(l);
        foreach (var rt in new[] { l.leftSmall, l.rightSmall, l.leftBig, l.rightBig })
            rt.gameObject.AddComponent<DraggableItem>();
        // Both big pieces start with their draggables turned off, so this test drags the small
        // pieces first.
        l.leftBig.GetComponent<DraggableItem>().enabled = l.rightBig.GetComponent<DraggableItem>().enabled = false;
        Engine.Step();
        DragTo(l.leftSmall, -400, 0);
        DragTo(l.rightSmall, 400, 0);
        DragTo(l.leftBig, -400, 0);
        DragTo(l.rightBig, 400, 0);
        // After all four pieces are pushed to either side, the level must have played "anim".
        Assert.Equal("anim", anim.currentState);
        // Win is called by the test itself once the state check passes.
        l.Win();
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level163HoldingThePhoneUpsideDownWins()
    {
        // Fill runs first here, but questionsMarks is an array, which Fill skips, so it is set to
        // an empty one afterwards.
        var l = Fill(Lv<Level163>("163"));
        l.questionsMarks = new GameObject[0];
        Engine.Step();
        // The phone is held upside down for 6.5 seconds in a row before the pass is checked.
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
        // Only one second upside down, then back to portrait; after six more seconds the blush
        // image must be fully transparent and the level not passed.
        Engine.Wait(1);
        Input.deviceOrientation = DeviceOrientation.Portrait;
        Engine.Wait(6);
        Assert.Equal(0, l.girlRedSad.color.a);
        Assert.False(Passed);
    }

    Level164 Scene164()
    {
        // The burger starts at x 300 and the broccoli at x -300, and both are draggable. Fill then
        // creates timmy, its sprites and the other references.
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
        // The burger is dragged to x 60 first and the broccoli to x 10 after it. The level must
        // then show timmy with the angry sprite.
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
        // Dragging the burger alone to x 10 flags Wrong at once, and there is still no pass after
        // five seconds.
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
        // Cards and their places line up at x = i * 200 - 200, so i = 0, 1, 2 gives -200, 0 and
        // 200. Card colliders are triggers so the cards can overlap as they pass each other.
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
        // The card on the left is dragged to the right-most place. The one-second wait lets the
        // cards settle before battle is pressed.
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
        // Pressing battle with the cards still in their starting order flags Wrong after a single
        // step.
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
        // Three buttons at x 0, 200 and 400. Each has an Image and an inactive child named "mark".
        l.btns = new ButtonExtended[3];
        for (int i = 0; i < 3; i++)
        {
            l.btns[i] = UI<ButtonExtended>("b" + i, l.transform, i * 200, 0);
            l.btns[i].gameObject.AddComponent<Image>();
            Obj("mark", l.btns[i].transform).SetActive(false);
        }
        Engine.Step();
        // Every button is clicked once, in array order.
        foreach (var b in l.btns) Pointer.Click(b.gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level169SwipingBothMouthCornersUpWins()
    {
        var l = Fill(Lv<Level169>("169"));
        MainCamera();
        Engine.Step();
        // The left corner is swiped straight up by 200 and the right one up by 200 with a 20-unit
        // sideways drift. Both use the fixed press point in Swipe.
        Swipe(l.mouthLeftBtn, 0, 200);
        Swipe(l.mouthRightBtn, 20, 200);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level170SwipingTheCurtainAsideWins()
    {
        var l = Fill(Lv<Level170>("170"));
        MainCamera();
        Engine.Step();
        // A 300-unit swipe to the right on the object held in mouthLeftBtn.
        Swipe(l.mouthLeftBtn, 300, 0);
        Engine.Wait(5);
        Assert.True(Passed);
    }

    Level172 Scene172()
    {
        var l = Lv<Level172>("172");
        // The canvas is 1080 by 1920. cat2 starts at x -1080, exactly one canvas width to the left
        // of cat1.
        l.canvas = UI<RectTransform>("canvas");
        l.canvas.sizeDelta = new Vector2(1080, 1920);
        l.cat1 = (RectTransform)Piece("cat1", 0, -500).transform;
        l.cat2 = (RectTransform)Piece("cat2", -1080, -500).transform;
        // Three untagged trigger spots: but on the left, cheese above and fish on the right.
        l.but = Spot("but", -300, 0).transform;
        l.cheese = Spot("cheese", 0, 300).transform;
        l.fish = Spot("fish", 300, 0).transform;
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level172EatingButAndCheeseBeforeFishWins()
    {
        var l = Scene172();
        // The cat eats in this order: but, then cheese, then fish.
        DragTo(l.cat1, -300, 0);
        DragTo(l.cat1, 0, 300);
        DragTo(l.cat1, 300, 0);
        Engine.Wait(4);
        Assert.True(Passed);
    }

    [Fact]
    public void Level172FishFirstIsWrong()
    {
        var l = Scene172();
        // Going for the fish first flags Wrong within a second.
        DragTo(l.cat1, 300, 0);
        Engine.Wait(1);
        Assert.True(Wrong);
        Engine.Wait(3);
        Assert.False(Passed);
    }

    Level173 Scene173()
    {
        var l = Lv<Level173>("173");
        // lose and win both point to the same empty array.
        l.lose = l.win = new GameObject[0];
        l.top1 = Piece("top1", -300, 0);
        l.top3 = Piece("top3", 300, 0);
        // One Player-tagged food spot at (0, 400) serves both balls.
        Spot("food", 0, 400, "Player");
        Engine.Step();
        return l;
    }

    /// <summary>
    /// Drags the ball onto the food spot the given number of times, waiting 0.6 seconds after each
    /// drag so every feeding is handled before the next.
    /// </summary>
    static void Feed(Component ball, int times)
    {
        for (int i = 0; i < times; i++)
        {
            DragTo(ball, 0, 400);
            Engine.Wait(0.6f);
        }
    }

    [Fact]
    public void Level173FeedingTwoAndFourTimesWins()
    {
        var l = Scene173();
        // Wins with top1 fed twice and top3 fed four times.
        Feed(l.top1, 2);
        Feed(l.top3, 4);
        Engine.Wait(4);
        Assert.True(Passed);
    }

    [Fact]
    public void Level173OverfeedingIsWrongAndResets()
    {
        var l = Scene173();
        // A third feeding of top1 flags Wrong, and its x scale must then read exactly 1.5.
        Feed(l.top1, 3);
        Assert.True(Wrong);
        Assert.Equal(1.5f, l.top1.transform.localScale.x);
        Engine.Wait(4);
        Assert.False(Passed);
    }

    [Fact]
    public void Level174HoldingOneButtonUnderTheFallingOneWins()
    {
        var l = Fill(Lv<Level174>("174"));
        // Fill creates the canvas, which is then sized to 1080 by 1920.
        l.canvas.sizeDelta = new Vector2(1080, 1920);
        l.speeds = new[] { 200f, 200f };
        // b0 sits 400 units above b1. Both speeds are 200.
        l.btns = new[] { UI<RectTransform>("b0", l.transform, 0, 400), UI<RectTransform>("b1", l.transform, 0, 0) };
        foreach (var b in l.btns) b.gameObject.AddComponent<ButtonExtended>();
        // Only b0 carries the trigger emitter and a trigger collider. b1 gets a solid collider for
        // b0 to meet.
        l.btns[0].gameObject.AddComponent<TriggerEmitter>();
        l.btns[0].gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        l.btns[1].gameObject.AddComponent<BoxCollider2D>();
        Engine.Step();
        // b1 is pressed and never released, so it stays held through both waits, six seconds in
        // all.
        Pointer.Press(l.btns[1].gameObject, Vector2.zero);
        Engine.Wait(2);
        Engine.Wait(4);
        Assert.True(Passed);
    }

    [Fact]
    public void Level175ThrowingTheStoneAtTheWindowWins()
    {
        Boot("175");
        // The level component is added but not kept. The test acts on the separate stone
        // component, which Fill supplies with its references.
        Add<Level175>("level");
        var stone = Fill(UI<Level175_Stone>("stone", null, 0, -500));
        stone.gameObject.AddComponent<DraggableItem>();
        stone.gameObject.AddComponent<BoxCollider2D>();
        // The window spot is left untagged.
        Spot("window", 0, 400);
        Engine.Step();
        DragTo(stone, 0, 400);
        Engine.Wait(5);
        Assert.True(Passed);
    }

    Level176 Scene176()
    {
        var l = Fill(Lv<Level176>("176"));
        // The only accepted number is "155", and there is a single click sound.
        l.correctAnswerAll = new List<string> { "155" };
        l.phoneButtonClickSound = new[] { Clip() };
        l.btns = new ButtonExtended[12];
        // Twelve keys are created with no position, so the test reaches them by index only.
        for (int i = 0; i < 12; i++) l.btns[i] = UI<ButtonExtended>("key" + i, l.transform);
        Engine.Step();
        // The phone is clicked once before any key is pressed.
        Pointer.Click(l.phone.gameObject);
        return l;
    }

    [Fact]
    public void Level176DiallingTheNumberWins()
    {
        var l = Scene176();
        // Presses keys at indices 1, 5 and 5 in that order.
        foreach (var k in new[] { 1, 5, 5 }) Pointer.Click(l.btns[k].gameObject);
        Engine.Wait(5);
        Assert.True(Passed);
    }

    [Fact]
    public void Level176AWrongNumberIsWrong()
    {
        var l = Scene176();
        // Keys 1, 2 and 3 make a wrong number, which is flagged within half a second.
        foreach (var k in new[] { 1, 2, 3 }) Pointer.Click(l.btns[k].gameObject);
        Engine.Wait(0.5f);
        Assert.True(Wrong);
        Engine.Wait(4);
        Assert.False(Passed);
    }

    [Fact]
    public void Level177PlacingBothItemsWins()
    {
        var l = Lv<Level177>("177");
        // Each piece also gets a TextMeshProUGUI.
        l.ones = new[] { Piece("one1", -300, 0), Piece("one2", 300, 0) };
        foreach (var one in l.ones) one.gameObject.AddComponent<TextMeshProUGUI>();
        Spot("slot1", -300, 400, "Player");
        Spot("slot2", 300, 400, "Player");
        Engine.Step();
        // The pieces are swapped: the first goes to the right-hand slot and the second to the
        // left-hand one.
        DragTo(l.ones[0], 300, 400);
        DragTo(l.ones[1], -300, 400);
        Engine.Wait(5);
        Assert.True(Passed);
    }

    Level178 Scene178()
    {
        var l = Fill(Lv<Level178>("178"));
        // Fill creates the road, yol, which is then made draggable. Its bottom marker is placed at
        // y -400.
        l.yol.gameObject.AddComponent<DraggableItem>();
        l.yolBot.position = new Vector3(0, -400);
        l.speeds = new[] { 1000f, 1000f, 1000f };
        // All three cars start at x -500, in rows at y 200, 0 and -200, each with speed 1000.
        l.car1 = Piece("car1", -500, 200);
        l.car2 = Piece("car2", -500, 0);
        l.car3 = Piece("car3", -500, -200);
        // The hole is a trigger made as a child of the road, so dragging the road moves the hole
        // with it.
        UI<BoxCollider2D>("hole", l.yol, 300, 200).isTrigger = true;
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level178MovingTheRoadSoCar3HitsWins()
    {
        var l = Scene178();
        // The road is moved to y -600 before go is pressed.
        DragTo(l.yol, 0, -600);
        Pointer.Click(l.goBtn.gameObject);
        Engine.Wait(5);
        Assert.True(Passed);
    }

    [Fact]
    public void Level178Car1HittingIsWrong()
    {
        var l = Scene178();
        // Pressing go without moving the road flags Wrong within a second.
        Pointer.Click(l.goBtn.gameObject);
        Engine.Wait(1);
        Assert.True(Wrong);
        Engine.Wait(4);
        Assert.False(Passed);
    }

    [Fact]
    public void Level178Car1HittingAfterCar3WonIsNotWrong()
    {
        var l = Scene178();
        // A second hole is added so that car1 also hits after car3. Wrong must stay false and the
        // level must still pass.
        UI<BoxCollider2D>("hole2", l.yol, 900, 600).isTrigger = true;
        DragTo(l.yol, 0, -600);
        Pointer.Click(l.goBtn.gameObject);
        Engine.Wait(2);
        Assert.False(Wrong);
        Engine.Wait(3);
        Assert.True(Passed);
    }

    [Fact]
    public void Level188PullingTheHairToTheEdgeWins()
    {
        Boot("188");
        var canvas = UI<RectTransform>("canvas");
        canvas.sizeDelta = new Vector2(1080, 1920);
        // The hair lives under a canvas sized 1080 by 1920, and the same rect is given to its
        // canvas field.
        var hair = UI<Level188_Hair>("hair", canvas);
        hair.canvas = canvas;
        hair.gameObject.AddComponent<Image>();
        hair.gameObject.AddComponent<DraggableItem>();
        Fill(hair);
        Engine.Step();
        // A 400-unit pull to the right, followed by a wait of 4.5 seconds.
        DragTo(hair, 400, 0);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    Level189 Scene189(bool basket)
    {
        var l = Lv<Level189>("189");
        // A ShakeDetector is added next to the level.
        l.gameObject.AddComponent<ShakeDetector>();
        l.apples = new TriggerEmitter[3];
        l.applesInBasket = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Apples hang at x -300, 0 and 300, at y 300. Each has an inactive counterpart meant
            // for the basket.
            l.apples[i] = Piece("apple" + i, i * 300 - 300, 300);
            l.apples[i].gameObject.AddComponent<AudioSource>();
            l.applesInBasket[i] = Obj("in" + i);
            l.applesInBasket[i].SetActive(false);
        }
        // The basket is 1000 wide, spanning x -500 to 500, so it lies under all three apples.
        // Without it, nothing catches them.
        if (basket) Spot("basket", 0, 0).size = new Vector2(1000, 100);
        Engine.Step();
        for (int i = 0; i < 3; i++)
        {
            // Each of the three shakes is a one-frame spike to (2, -1, 0), then back to rest at
            // (0, -1, 0) for 1.6 seconds before the next.
            Input.acceleration = new Vector3(2, -1, 0);
            Engine.Step();
            Input.acceleration = new Vector3(0, -1, 0);
            Engine.Wait(1.6f);
        }
        return l;
    }

    [Fact]
    public void Level189ShakingAllApplesIntoTheBasketWins()
    {
        Scene189(true);
        Engine.Wait(5);
        Assert.True(Passed);
    }

    [Fact]
    public void Level189MissedApplesAreWrong()
    {
        Scene189(false);
        // With no basket, Wrong is set within 1.5 seconds of the last shake.
        Engine.Wait(1.5f);
        Assert.True(Wrong);
        Engine.Wait(4);
        Assert.False(Passed);
    }

    [Fact]
    public void Level190NineShownUpsideDownWins()
    {
        var l = Fill(Lv<Level190>("190"));
        Engine.Step();
        // up is pressed eight times before the phone is turned upside down.
        for (int i = 0; i < 8; i++) Pointer.Click(l.up.gameObject);
        Input.deviceOrientation = DeviceOrientation.PortraitUpsideDown;
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    Level191 Scene191()
    {
        var l = Lv<Level191>("191");
        l.cat = Piece("cat", -400, 0);
        l.cat.gameObject.AddComponent<AudioSource>();
        // A child named "mouth" is created under the cat before Fill runs.
        Obj("mouth", l.cat.transform);
        // Fill comes after the cat is set, so it creates the dog and the look button, and the dog
        // then gets an AudioSource.
        Fill(l);
        l.dog.gameObject.AddComponent<AudioSource>();
        Spot("zone2", -400, 0);
        Spot("zone1", 0, 0);
        Spot("fish", 400, 0);
        // Two steps let the level finish starting up before any action.
        Engine.Step(2);
        return l;
    }

    [Fact]
    public void Level191SneakingPastTheDogToTheFishWins()
    {
        var l = Scene191();
        // look is pressed before and after the first move, so the cat moves to x -200 between the
        // two presses. It then goes on to x 0 and to the fish at x 400.
        Pointer.Click(l.lookButton.gameObject);
        DragTo(l.cat, -200, 0);
        Pointer.Click(l.lookButton.gameObject);
        DragTo(l.cat, 0, 0);
        DragTo(l.cat, 400, 0);
        Engine.Wait(4);
        Assert.True(Passed);
    }

    [Fact]
    public void Level191MovingTheCatWhileWatchedIsWrong()
    {
        var l = Scene191();
        // Moving the cat without pressing look first flags Wrong within a second.
        DragTo(l.cat, -200, 0);
        Engine.Wait(1);
        Assert.True(Wrong);
        Engine.Wait(4);
        Assert.False(Passed);
    }

    Level192 Scene192()
    {
        var l = Lv<Level192>("192");
        // The lever starts at y -400, and its socket is at y 400.
        l.kol = Piece("kol", 0, -400);
        Fill(l);
        Spot("socket", 0, 400);
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level192PuttingTheLeverInAndGoingWins()
    {
        var l = Scene192();
        DragTo(l.kol, 0, 400);
        Pointer.Click(l.btnGo.gameObject);
        Engine.Wait(6);
        Assert.True(Passed);
    }

    [Fact]
    public void Level192GoingWithoutTheLeverIsWrong()
    {
        var l = Scene192();
        // Pressing go with no lever in place flags Wrong within three seconds.
        Pointer.Click(l.btnGo.gameObject);
        Engine.Wait(3);
        Assert.True(Wrong);
        Engine.Wait(4);
        Assert.False(Passed);
    }

    [Fact]
    public void Level193DroppingTheWalnutFromHighWins()
    {
        var l = Lv<Level193>("193");
        var nut = Piece("walnut", 0, -300);
        var anim = nut.gameObject.AddComponent<Animator>();
        // The level's walnut reference is the DraggableItem that Piece put on the nut.
        l.walnut = nut.GetComponent<DraggableItem>();
        l.walnutIn = Piece("kernel", 0, 0);
        // The kernel is made a child of the nut, keeping its local (0, 0), so it rides along with
        // the nut.
        l.walnutIn.transform.SetParent(nut.transform, false);
        l.walnutEndPos = At(0, -300);
        // The height trigger is at y 400, and the bird trigger is at (500, -300).
        Spot("heighttrig", 0, 400);
        var bird = Spot("birdtrig", 500, -300);
        Engine.Step();
        DragTo(nut, 0, 400);
        Engine.Wait(1);
        // After the nut is dropped from the height trigger, its animator must be in "anim".
        Assert.Equal("anim", anim.currentState);
        // The test moves the kernel onto the bird trigger itself.
        l.walnutIn.transform.position = bird.transform.position;
        Engine.Wait(4);
        Assert.True(Passed);
    }

    [Fact]
    public void Level194BuildingTheSnowmanWins()
    {
        var l = Lv<Level194>("194");
        // Target spot names line up with parts by index, and "eyepos" is used for both eyes.
        var names = new[] { "ballmedpos", "headpos", "arm1pos", "arm2pos", "eyepos", "eyepos", "nosepos" };
        var parts = new TriggerEmitter[7];
        var spots = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            parts[i] = Piece("part" + i, -600, i * 200);
            spots[i] = Spot(names[i], 600, i * 200).gameObject;
            // Only the first target starts active.
            spots[i].SetActive(i == 0);
        }
        // parts[0] is the body, and the body has no matching spot field on the level.
        l.body = parts[0]; l.head = parts[1]; l.arm1 = parts[2]; l.arm2 = parts[3];
        l.eye1 = parts[4]; l.eye2 = parts[5]; l.nose = parts[6];
        l.headpos = spots[1]; l.arm1pos = spots[2]; l.arm2pos = spots[3];
        l.eyepos1 = spots[4]; l.eyepos2 = spots[5]; l.nosepos = spots[6];
        Engine.Step();
        // Each part i moves from (-600, i * 200) straight across to its spot at (600, i * 200), in
        // index order.
        for (int i = 0; i < 7; i++) DragTo(parts[i], 600, i * 200);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    Level202 Scene202()
    {
        var l = Fill(Lv<Level202>("202"));
        // An inactive flame child is created under the rocket that Fill made.
        Obj("flame", l.rocket).SetActive(false);
        l.btns = new ButtonExtended[5];
        for (int i = 0; i < 5; i++)
        {
            // Five buttons at x 0, 150, 300, 450 and 600, each with an arrow child.
            l.btns[i] = UI<ButtonExtended>("b" + i, l.transform, i * 150, 0);
            Obj("arrow", l.btns[i].transform);
        }
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level202PressingInOrderHeldLandscapeLeftWins()
    {
        var l = Scene202();
        // The phone is turned to LandscapeLeft, with two steps for the level to see it, before any
        // button is pressed.
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Engine.Step(2);
        foreach (var b in l.btns) Pointer.Click(b.gameObject);
        Engine.Wait(5.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level202LaunchingInPortraitIsWrong()
    {
        var l = Scene202();
        // All five buttons are pressed in order while the phone stays in portrait, which flags
        // Wrong within 2.5 seconds.
        foreach (var b in l.btns) Pointer.Click(b.gameObject);
        Engine.Wait(2.5f);
        Assert.True(Wrong);
        Engine.Wait(3);
        Assert.False(Passed);
    }

    [Fact]
    public void Level202PressingOutOfOrderIsWrong()
    {
        var l = Scene202();
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Engine.Step(2);
        Pointer.Click(l.btns[0].gameObject);
        // Button 2 is pressed right after button 0. Wrong follows, and button 0 must still be
        // active afterwards.
        Pointer.Click(l.btns[2].gameObject);
        Engine.Step();
        Assert.True(Wrong);
        Assert.True(l.btns[0].gameObject.activeSelf);
        Engine.Wait(5.5f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level203PinchingTheItemBigAndDraggingItInWins()
    {
        var l = Lv<Level203>("203");
        l.gameObject.AddComponent<AudioSource>();
        l.item = Piece("item", 0, -400);
        // The item can be both pinched and dragged.
        l.item.gameObject.AddComponent<PinchableItem>();
        l.target = Spot("target", 0, 400);
        Fill(l);
        l.kid.gameObject.AddComponent<AudioSource>();
        Engine.Step();
        // Dragging the small item onto the target must leave its draggable enabled. It is then
        // dragged back to its start.
        DragTo(l.item, 0, 400);
        Assert.True(l.item.GetComponent<DraggableItem>().enabled);
        DragTo(l.item, 0, -400);
        // Two touches 100 apart, at x -50 and 50, spread to x -100 and 100, a gap of 200, which
        // doubles the distance between the fingers.
        Input.TouchDown(0, new Vector2(-50, -400));
        Input.TouchDown(1, new Vector2(50, -400));
        Engine.Step();
        Input.TouchMove(0, new Vector2(-100, -400));
        Input.TouchMove(1, new Vector2(100, -400));
        Engine.Step();
        Input.TouchUp(0, new Vector2(-100, -400));
        Input.TouchUp(1, new Vector2(100, -400));
        Engine.Step();
        // Only after the pinch is the item dragged onto the target again.
        DragTo(l.item, 0, 400);
        Engine.Wait(5.5f);
        Assert.True(Passed);
    }

    Level204 Scene204(out Animator anim)
    {
        var l = Lv<Level204>("204");
        // The Animator is handed back through the out parameter so each test can read the state go
        // led to.
        anim = l.gameObject.AddComponent<Animator>();
        l.hand = Piece("hand", 0, -400);
        Fill(l);
        Spot("potion", 0, 400);
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level204GrowingTheHandThenGoingPlaysTheWinningAnim()
    {
        var l = Scene204(out var anim);
        // Moving the hand onto the potion and then pressing go gives "anim2". The test then sends
        // "Win" to the level.
        DragTo(l.hand, 0, 400);
        Pointer.Click(l.btnGo.gameObject);
        Assert.Equal("anim2", anim.currentState);
        Engine.Send(l, "Win");
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level204GoingWithASmallHandPlaysTheLosingAnim()
    {
        var l = Scene204(out var anim);
        // Pressing go without the potion gives "anim1", and sending "Lose" flags Wrong one step
        // later.
        Pointer.Click(l.btnGo.gameObject);
        Assert.Equal("anim1", anim.currentState);
        Engine.Send(l, "Lose");
        Engine.Step();
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    Level205_cat Scene205()
    {
        Boot("205");
        Add<Level205>("level");
        // The cat is a Piece with a Level205_cat and an Animator added. Fill creates its button
        // and other references.
        var cat = Piece("cat", 0, -400).gameObject.AddComponent<Level205_cat>();
        cat.gameObject.AddComponent<Animator>();
        Fill(cat);
        Spot("food", 0, 400);
        Engine.Step();
        return cat;
    }

    [Fact]
    public void Level205FeedingTheCatThenJumpingWins()
    {
        var cat = Scene205();
        // Feeding first and then pressing the button gives "anim2", after which the test calls Win
        // on the cat.
        DragTo(cat, 0, 400);
        Pointer.Click(cat.btn.gameObject);
        Assert.Equal("anim2", cat.GetComponent<Animator>().currentState);
        cat.Win();
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level205JumpingHungryFalls()
    {
        var cat = Scene205();
        // Pressing the button unfed gives "anim1". Fail is called by hand, and Wrong shows a step
        // later.
        Pointer.Click(cat.btn.gameObject);
        Assert.Equal("anim1", cat.GetComponent<Animator>().currentState);
        cat.Fail();
        Engine.Step();
        Assert.True(Wrong);
        Engine.Wait(3.5f);
        Assert.False(Passed);
    }

    Level207 Scene207()
    {
        var l = Fill(Lv<Level207>("207"));
        // topPrefab comes from a new prefab named "ball", and the fx object starts inactive.
        l.topPrefab = Engine.NewPrefab("ball").transform;
        l.fx.SetActive(false);
        // paras, mids and bots each hold one marker per turret: index 0 on the right, index 1 on
        // the left.
        l.paras = new[] { At(200, 300), At(-200, 300) };
        l.mids = new[] { At(100, 0), At(-100, 0) };
        l.bots = new[] { At(200, -300), At(-200, -300) };
        // The left turret is at x -500 and the right one at x 500, each with a barrel child.
        l.tops = new[] { UI<ButtonExtended>("left", null, -500, 0), UI<ButtonExtended>("right", null, 500, 0) };
        foreach (var t in l.tops) Obj("barrel", t.transform);
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level207AimingBothTurretsAtTheMiddleWins()
    {
        var l = Scene207();
        // The left turret is clicked once and the right one twice before firing.
        Pointer.Click(l.tops[0].gameObject);
        Pointer.Click(l.tops[1].gameObject);
        Pointer.Click(l.tops[1].gameObject);
        Pointer.Click(l.btn.gameObject);
        Engine.Wait(1);
        Engine.Wait(4);
        Assert.True(Passed);
    }

    [Fact]
    public void Level207FiringOffAimIsWrong()
    {
        var l = Scene207();
        // Firing with no aiming flags Wrong within 1.5 seconds.
        Pointer.Click(l.btn.gameObject);
        Engine.Wait(1.5f);
        Assert.True(Wrong);
        Engine.Wait(4);
        Assert.False(Passed);
    }

    [Fact]
    public void Level208TurningRightThenUpsideDownWins()
    {
        var l = Lv<Level208>("208");
        // Three plain box objects.
        l.boxes = new[] { Obj("b0"), Obj("b1"), Obj("b2") };
        Engine.Step();
        Input.deviceOrientation = DeviceOrientation.PortraitUpsideDown;
        // Upside down first must make boxes[0] active. The phone is then turned LandscapeRight and
        // upside down again.
        Engine.Step(2);
        Assert.True(l.boxes[0].activeSelf);
        Input.deviceOrientation = DeviceOrientation.LandscapeRight;
        Engine.Step(2);
        Input.deviceOrientation = DeviceOrientation.PortraitUpsideDown;
        Engine.Wait(5);
        Assert.True(Passed);
    }

    [Fact]
    public void Level209OpeningTheBoxAndFeedingTheDonutWins()
    {
        var l = Lv<Level209>("209");
        l.donut = Piece("donut", 0, -400);
        Fill(l);
        Spot("mouth", 0, 400);
        Engine.Step();
        // The lid, kapak, is clicked open before the donut is dragged to the mouth.
        Pointer.Click(l.kapak.gameObject);
        DragTo(l.donut, 0, 400);
        Engine.Wait(5);
        Assert.True(Passed);
    }

    [Fact]
    public void Level210PuttingTheManeOnWins()
    {
        var l = Lv<Level210>("210");
        l.gameObject.AddComponent<AudioSource>();
        l.yele = Piece("yele", 0, -400);
        // Two kid markers start at x -100 and 100, with targets further out at x -300 and 300.
        l.kids = new[] { At(-100, 0), At(100, 0) };
        l.kidsTargetPos = new[] { At(-300, 0), At(300, 0) };
        Fill(l);
        Spot("head", 0, 400);
        Engine.Step();
        // The mane is dragged onto the head spot, and the level gets seven seconds before the pass
        // is checked.
        DragTo(l.yele, 0, 400);
        Engine.Wait(7);
        Assert.True(Passed);
    }
}
