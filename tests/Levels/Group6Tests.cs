/*
 * Drives each level script in the 288 to 334 range, plus level 26, through scripted input and
 * checks whether the harness reports a pass. Make boots the level, creates its component and fills
 * its public AudioClip and Sprite fields by name. Go, Box and Dragged then build the scene objects
 * under the shared root and assign them to the level's fields, all before the first Engine.Step.
 * Input is replayed with Pointer clicks, DragTo and Swipe, and Engine.Wait advances time. Each
 * test then reads Passed or the level's own fields.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Group6Tests : LevelTest
{
    /// <summary>
    /// Parent of every object Go builds; Make or the level 26 test sets it, so Go may only be
    /// called after one of them.
    /// </summary>
    Transform root;

    /// <summary>
    /// Names the level object "Level" + code and keeps its transform as root for later Go calls; T
    /// is the level's own MonoBehaviour type.
    /// </summary>
    T Make<T>(string code) where T : MonoBehaviour
    {
        Boot(code);
        var l = UI<T>("Level" + code);
        root = l.transform;
        l.gameObject.AddComponent<AudioSource>();
        // Type.GetFields() without binding flags lists only public fields, and the type test is
        // exact, so arrays such as dragonSprites or btnSprites are not filled here and the tests
        // assign them by hand.
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(l, Clip(f.Name));
            else if (f.FieldType == typeof(Sprite)) f.SetValue(l, Sprite(f.Name));
        return l;
    }

    /// <summary>
    /// Every listed component is added before the active flag is applied, so an object created
    /// inactive still carries all of them.
    /// </summary>
    GameObject Go(string name, float x = 0, float y = 0, bool active = true, params Type[] types)
    {
        var go = UI<RectTransform>(name, root, x, y).gameObject;
        foreach (var t in types) go.AddComponent(t);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Reuses a component already on the object before adding one. For example,
    /// Go&lt;Image&gt;(..., typeof(Image)) returns the Image from types instead of adding a second,
    /// and Go&lt;RectTransform&gt; returns the RectTransform the object was created with.
    /// </summary>
    T Go<T>(string name, float x = 0, float y = 0, bool active = true, params Type[] types) where T : Component
    {
        var go = Go(name, x, y, active, types);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Gives the object a trigger BoxCollider2D and a tag; the tag is all that tells zones apart
    /// here, as with the cup tagged "Player" and the sad face tagged "Enemy".
    /// </summary>
    static GameObject Box(GameObject go, string tag = "Untagged")
    {
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Builds an untagged trigger object with both TriggerEmitter and DraggableItem and returns
    /// whichever of its components T names, such as TriggerEmitter or RectTransform.
    /// </summary>
    T Dragged<T>(string name, float x, float y, bool active = true) where T : Component
        => Box(Go(name, x, y, active, typeof(TriggerEmitter), typeof(DraggableItem))).GetComponent<T>();

    /// <summary>
    /// Presses at the component's current world position, moves to the midpoint, steps one frame,
    /// moves to the target, then steps three more frames. For example, coffee at (-300, 0) dragged
    /// to zero passes through (-150, 0). With release false the pointer stays down, which the eye
    /// and dodge tests use to keep holding. Finger keeps simultaneous pointers apart. No frame is
    /// stepped after the release; the caller's next Wait or DragTo moves time on.
    /// </summary>
    static void DragTo(Component c, Vector2 to, bool release = true, int finger = 0)
    {
        Vector2 from = c.transform.position;
        Pointer.Press(c.gameObject, from, finger);
        Pointer.Drag((from + to) / 2, finger);
        Engine.Step();
        Pointer.Drag(to, finger);
        Engine.Step(3);
        if (release) Pointer.Release(to, finger);
    }

    /// <summary>
    /// Always moves 100 units straight up, which matches the up option given to the horn in the
    /// level 293 test.
    /// </summary>
    static void Swipe(Component c)
    {
        Vector2 p = c.transform.position;
        Pointer.Press(c.gameObject, p);
        Pointer.Drag(p + new Vector2(0, 100));
        Pointer.Release(p + new Vector2(0, 100));
        Engine.Step();
    }

    [Fact]
    public void Level288CoffeeAndWaterInTheCupThenDrinkWins()
    {
        // The coffee, kettle-on and full cup objects start inactive and are only dragged after the
        // closet and kettle clicks. Coffee and kettle both go onto the cup at the origin, then the
        // full cup goes to (300, 300), where the mouth and the "Enemy" sad face sit.
        var l = Make<Level288>("288");
        l.mouth = Go("mouth", 300, 300).transform;
        l.closetClosed = Go<ButtonExtended>("closetClosed", -300, 300);
        l.closetOpen = Go("closetOpen", -300, 300, false);
        l.coffee = Dragged<TriggerEmitter>("coffee", -300, 0, false);
        l.cattleOff = Go<ButtonExtended>("cattleOff", -300, -300);
        l.cattleOn = Dragged<TriggerEmitter>("cattleOn", -300, -300, false);
        l.cup = Box(Go("cup", 0, 0), "Player");
        l.cupFull = Dragged<TriggerEmitter>("cupFull", 0, 0, false);
        l.faceSad = Box(Go("faceSad", 300, 300), "Enemy");
        l.faceHappy = Go("faceHappy", 300, 300, false);
        Engine.Step();
        Pointer.Click(l.closetClosed.gameObject);
        Pointer.Click(l.cattleOff.gameObject);
        Engine.Wait(2.1f);
        DragTo(l.coffee, Vector2.zero);
        DragTo(l.cattleOn, Vector2.zero);
        Engine.Wait(1.1f);
        DragTo(l.cupFull, new Vector2(300, 300));
        Engine.Wait(5.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level289PinchedLogBridgesTheGapWins()
    {
        // Touch 0 stays at the origin while touch 1 moves from x 100 to x 200, so the distance
        // between the two fingers grows from 100 to 200 before both lift. Only then is the log
        // dragged onto the gap collider at the origin.
        var l = Make<Level289>("289");
        l.heart = Go("heart", 0, 300, false).transform;
        l.boy = Go<Image>("boy", -300, 0);
        l.girl = Go<Image>("girl", 300, 0);
        l.boyEndPos = Go("boyEnd", -50, 0).transform;
        l.girlEndPos = Go("girlEnd", 50, 0).transform;
        l.log = Dragged<TriggerEmitter>("log", 0, -300);
        l.log.gameObject.AddComponent<PinchableItem>();
        Go("gap", 0, 0, true, typeof(BoxCollider2D));
        Engine.Step();
        Input.TouchDown(0, new Vector2(0, 0));
        Input.TouchDown(1, new Vector2(100, 0));
        Engine.Step();
        Input.TouchMove(1, new Vector2(200, 0));
        Engine.Step();
        Input.TouchUp(0, Vector2.zero);
        Input.TouchUp(1, new Vector2(200, 0));
        Engine.Step();
        DragTo(l.log, Vector2.zero);
        Engine.Wait(5.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level289UnpinchedLogDoesNotFit()
    {
        // Same scene without the two-finger gesture and without end positions: the log dropped on
        // the gap must stay enabled and the level must not pass.
        var l = Make<Level289>("289");
        l.heart = Go("heart", 0, 300, false).transform;
        l.boy = Go<Image>("boy", -300, 0);
        l.girl = Go<Image>("girl", 300, 0);
        l.log = Dragged<TriggerEmitter>("log", 0, -300);
        l.log.gameObject.AddComponent<PinchableItem>();
        Go("gap", 0, 0, true, typeof(BoxCollider2D));
        Engine.Step();
        DragTo(l.log, Vector2.zero);
        Engine.Wait(5.5f);
        Assert.True(l.log.enabled);
        Assert.False(Passed);
    }

    /// <summary>
    /// The tv starts on childChannelSPrite, which Make already filled by field name; the remote is
    /// clicked once here, so the callers start after one press.
    /// </summary>
    Level290 Tv()
    {
        var l = Make<Level290>("290");
        l.babyCry = Go("babyCry");
        l.babyHappy = Go("babyHappy", 0, 0, false);
        l.tv = Go<Image>("tv", 0, 300);
        l.tv.sprite = l.childChannelSPrite;
        l.remote = Go<ButtonExtended>("remote", 0, -300);
        Engine.Step();
        Pointer.Click(l.remote.gameObject);
        return l;
    }

    [Fact]
    public void Level290PressingOnTheSportChannelWins()
    {
        // A second press on top of the one in Tv.
        var l = Tv();
        Pointer.Click(l.remote.gameObject);
        Engine.Wait(5);
        Assert.True(Passed);
    }

    [Fact]
    public void Level290PressingOnAnotherChannelShowsSport()
    {
        // With only the single press from Tv, the tv must show the sport sprite after five seconds
        // without a pass.
        var l = Tv();
        Engine.Wait(5);
        Assert.Equal(l.sportChannelSPrite, l.tv.sprite);
        Assert.False(Passed);
    }

    Level291 Dragon()
    {
        var l = Make<Level291>("291");
        // The dragon is an "Enemy" trigger at (300, 300), the same spot as the lake's target. Its
        // fire starts at scale zero, and the "Player" zone at (0, -300) is where the hero is sent.
        l.dragon = Box(Go("dragon", 300, 300), "Enemy").GetComponent<RectTransform>();
        l.dragonImg = l.dragon.gameObject.AddComponent<Image>();
        l.dragonSprites = new[] { Sprite("closed"), Sprite("open") };
        l.hero = Dragged<TriggerEmitter>("hero", -300, -300);
        l.hero.gameObject.AddComponent<AudioSource>();
        l.lake = Dragged<TriggerEmitter>("lake", -300, 300);
        l.fire = Go("fire", 300, 300).transform;
        l.fire.localScale = Vector3.zero;
        l.smokes = new[] { Go("smoke", 300, 300, false) };
        l.dragonMouth = Go("mouth", 300, 250).transform;
        Box(Go("zone", 0, -300), "Player");
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level291LakeOnTheDragonPutsOutTheFireWins()
    {
        var l = Dragon();
        // The lake goes onto the dragon first, and only then is the hero taken to the zone.
        DragTo(l.lake, new Vector2(300, 300));
        DragTo(l.hero, new Vector2(0, -300));
        Engine.Wait(7.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level291HeroInTheFireIsSentBack()
    {
        var l = Dragon();
        // The hero is held in the zone without the lake and released after 6.2 seconds. It must
        // then be back at its start, (-300, -300), in anchored coordinates.
        DragTo(l.hero, new Vector2(0, -300), false);
        Engine.Wait(6.2f);
        Pointer.Release(new Vector2(0, -300));
        Assert.Equal(new Vector2(-300, -300), ((RectTransform)l.hero.transform).anchoredPosition);
        Assert.False(Passed);
    }

    [Fact]
    public void Level292QuestionMarkOnTheRocketWins()
    {
        var l = Make<Level292>("292");
        l.questionMark = Dragged<TriggerEmitter>("questionMark", -300, 0);
        l.result = Go("result", 0, 0, false);
        l.rocket = Box(Go("rocket", 300, 0)).transform;
        l.rocketTargetPos = Go("target", 300, 600).transform;
        Engine.Step();
        // The target is the rocket's world position, read from its transform, not a literal.
        DragTo(l.questionMark, l.rocket.position);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level293SwipingTheHornWakesTheGuyWins()
    {
        var l = Make<Level293>("293");
        // Both up and down options are registered; Swipe only moves up.
        l.horn = Go<SwipeableItem>("horn", 0, -300);
        l.horn.swipeOptions.Add(new SwipeableItem.SwipeOption { direction = Vector2.up });
        l.horn.swipeOptions.Add(new SwipeableItem.SwipeOption { direction = Vector2.down });
        l.guySleeping = Go("guySleeping");
        l.guyAwake = Go("guyAwake", 0, 0, false);
        Engine.Step();
        Swipe(l.horn);
        Engine.Wait(5);
        Assert.True(Passed);
    }

    [Fact]
    public void Level294TurningThePhoneFaceDownWins()
    {
        var l = Make<Level294>("294");
        l.guyAngry = Go<TriggerEmitter>("guyAngry");
        l.guyHappy = Go("guyHappy", 0, 0, false);
        // An empty items array, and the orientation change alone is the input.
        l.items = new DraggableItem[0];
        Engine.Step();
        Input.deviceOrientation = DeviceOrientation.FaceDown;
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level295TheTPatternOpensTheVaultWins()
    {
        var l = Make<Level295>("295");
        l.btns = new ButtonExtended[9];
        // Nine buttons in one row at x = -600, -450, ..., 600. Read as a 3 by 3 grid in row order,
        // clicks 0, 1, 2 make the top row and 4, 7 the middle column, a T shape.
        for (int i = 0; i < 9; i++) l.btns[i] = Go<ButtonExtended>("btn" + i, i * 150 - 600, 0, true, typeof(Image));
        l.btnSprites = new[] { Sprite("off"), Sprite("on") };
        l.vaultClosed = Go("vaultClosed");
        l.vaultOpen = Go("vaultOpen", 0, 0, false);
        Engine.Step();
        foreach (int i in new[] { 0, 1, 2, 4, 7 }) Pointer.Click(l.btns[i].gameObject);
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }

    Level296 Troll()
    {
        var l = Make<Level296>("296");
        // The "Player" zone at the origin is where the hero stands under the troll.
        l.bridge = Go("bridge");
        l.trollImg = Go<Image>("troll", 300, 0);
        l.trollSprites = new[] { Sprite("idle"), Sprite("wind"), Sprite("hit") };
        l.hero = Dragged<TriggerEmitter>("hero", -300, 0);
        l.hero.gameObject.AddComponent<AudioSource>();
        l.crack = Go("crack", 0, 0, false);
        l.fallingTroll = Go("fallingTroll", 300, 0, false);
        Box(Go("zone", 0, 0), "Player");
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level296DodgingTwiceDropsTheTrollWins()
    {
        var l = Troll();
        // Each round holds the hero in the zone, then drags it back to (-300, 0) and releases. The
        // second DragTo presses where the hero then is, at the origin, because DragTo starts from
        // the current transform position.
        for (int i = 0; i < 2; i++)
        {
            DragTo(l.hero, Vector2.zero, false);
            DragTo(l.hero, new Vector2(-300, 0));
            Engine.Wait(2.5f);
        }
        Engine.Wait(6);
        Assert.True(Passed);
    }

    [Fact]
    public void Level296StayingUnderTheClubSendsTheHeroBack()
    {
        var l = Troll();
        // The hero is held in the zone for 5.5 seconds; it must end at its start, (-300, 0), and
        // the level must not pass.
        DragTo(l.hero, Vector2.zero, false);
        Engine.Wait(5.5f);
        Assert.Equal(new Vector2(-300, 0), ((RectTransform)l.hero.transform).anchoredPosition);
        Assert.False(Passed);
    }

    [Fact]
    public void Level297WakingTheDriverWins()
    {
        var l = Make<Level297>("297");
        l.sleepFX = Go("sleepFX");
        l.carYellow = Go<Image>("carYellow");
        l.carRed = Go<Image>("carRed");
        l.btn = Go<ButtonExtended>("btn", 0, -300);
        l.sceneDrag = Go<DraggableItem>("scene", 300, 300);
        Engine.Step();
        Pointer.Click(l.btn.gameObject);
        Engine.Wait(6.5f);
        Assert.True(Passed);
    }

    Level298 Eyes()
    {
        var l = Make<Level298>("298");
        // Field names such as sllePFX and eyeLidR are the level's own. The lids sit at y 200 and
        // the draggable buttons at y -200.
        l.sllePFX = Go("sleepFX");
        l.eyeLidLeft = Go<RectTransform>("lidL", -200, 200);
        l.eyeLidR = Go<RectTransform>("lidR", 200, 200);
        l.eyeBtnLeft = Go<RectTransform>("btnL", -200, -200, true, typeof(DraggableItem));
        l.eyeBtnR = Go<RectTransform>("btnR", 200, -200, true, typeof(DraggableItem));
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level298HoldingBothEyesOpenWins()
    {
        var l = Eyes();
        // Fingers 0 and 1 hold both buttons at y 0 and are never released.
        DragTo(l.eyeBtnLeft, new Vector2(-200, 0), false);
        DragTo(l.eyeBtnR, new Vector2(200, 0), false, 1);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level298ReleasingOneEyeClosesIt()
    {
        var l = Eyes();
        // Only the left button is moved and it is released, so it must be back at (-200, -200)
        // with no pass.
        DragTo(l.eyeBtnLeft, new Vector2(-200, 0));
        Engine.Wait(3.5f);
        Assert.Equal(new Vector2(-200, -200), l.eyeBtnLeft.anchoredPosition);
        Assert.False(Passed);
    }

    [Fact]
    public void Level298TheSecondFingerStillDragsItsEyeAfterTheFirstIsLifted()
    {
        var l = Eyes();
        // Both buttons are held at y -100. The release at the left button's spot ends the first
        // hold, then finger 1 alone moves to (200, -50). The right button must follow exactly, so
        // finger 1 still maps to its own button.
        DragTo(l.eyeBtnLeft, new Vector2(-200, -100), false);
        DragTo(l.eyeBtnR, new Vector2(200, -100), false, 1);
        Pointer.Release(new Vector2(-200, -100));
        Engine.Step();
        Pointer.Drag(new Vector2(200, -50), 1);
        Engine.Step();
        Assert.Equal(new Vector2(200, -50), l.eyeBtnR.anchoredPosition);
    }

    Level300 Tray()
    {
        var l = Make<Level300>("300");
        l.items = new RectTransform[7];
        for (int i = 0; i < 7; i++)
        {
            // Item i starts at (-300, i * 150 - 450), y -450 to 450. Its hidden twin, named item i
            // plus " (1)", sits at x 300 on the same y; item 3, for example, has both at y 0.
            l.items[i] = Dragged<RectTransform>("item" + i, -300, i * 150 - 450);
            Box(Go("item" + i + " (1)", 300, i * 150 - 450, true, typeof(Image))).GetComponent<Image>().enabled = false;
        }
        l.tray = Dragged<RectTransform>("tray", -300, 700);
        l.face = Box(Go("face", 0, 700, true, typeof(Image))).GetComponent<Image>();
        l.mouthPlace = Go("mouth", 0, 650).transform;
        Engine.Step();
        return l;
    }

    [Fact]
    public void Level300SevenDishesThenTheTrayToTheFaceWins()
    {
        var l = Tray();
        // Each dish is dragged straight across to its twin at its own y, and only after all seven
        // does the tray go to the face at (0, 700).
        foreach (var item in l.items) DragTo(item, new Vector2(300, item.position.y));
        DragTo(l.tray, new Vector2(0, 700));
        Engine.Wait(5.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level300DishOnTheFaceGoesBack()
    {
        var l = Tray();
        // A single dish dropped on the face must return to (-300, -450) and leave count at zero.
        DragTo(l.items[0], new Vector2(0, 700));
        Engine.Wait(1.5f);
        Assert.Equal(new Vector2(-300, -450), l.items[0].anchoredPosition);
        Assert.Equal(0, l.count);
    }

    [Fact]
    public void Level303SwipingTheMeterColdsTheRoomWins()
    {
        var l = Make<Level303>("303");
        l.window = Go<RectTransform>("window", 0, 100);
        l.room = Go<Image>("room");
        l.tableRect = Go<RectTransform>("table", -300, 0);
        l.floorRect = Go<RectTransform>("floor", -300, -500);
        l.flies = new[] { Go<RectTransform>("fly") };
        // The meter's Image is listed in types, so Go returns the added SwipeableItemV2 rather
        // than creating the object bare.
        l.meter = Go<SwipeableItemV2>("meter", 300, 0, true, typeof(Image));
        Engine.Step();
        Swipe(l.meter);
        Engine.Wait(5);
        Assert.True(Passed);
    }

    [Fact]
    public void Level304SettingTheThreeButtonsWins()
    {
        var l = Make<Level304>("304");
        l.sprites = new[] { Sprite("0"), Sprite("1"), Sprite("2") };
        l.btns = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            l.btns[i] = Go<Image>("btn" + i, i * 150, 0, true, typeof(ButtonExtended));
            l.btns[i].sprite = l.sprites[0];
        }
        Engine.Step();
        // Buttons 0 and 1 get one tap each and button 2 gets two, all starting from sprite 0.
        foreach (int i in new[] { 0, 1, 2, 2 }) Pointer.Click(l.btns[i].gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level310PressingTheButtonWins()
    {
        var l = Make<Level310>("310");
        l.btn = Go<ButtonExtended>("btn", 0, -300);
        l.rocket = Go<RectTransform>("rocket", 0, 300);
        l.rocketTargetPos = Go<RectTransform>("target", 300, 300);
        Engine.Step();
        Pointer.Click(l.btn.gameObject);
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level313HookingTheSpecialFishWins()
    {
        var l = Make<Level313>("313");
        // The ordinary fish is dragged to (0, 300), away from the hook. Only the special fish,
        // itself a boxed TriggerEmitter, is dropped on the hook collider at (300, 300).
        var fish = Go<RectTransform>("fish", -300, 0, true, typeof(DraggableItemV2), typeof(Image));
        l.specialFish = Box(Go("special", -300, -300, true, typeof(TriggerEmitter), typeof(DraggableItemV2), typeof(Image))).GetComponent<TriggerEmitter>();
        // The array holds both fish's RectTransforms, the special one cast from its
        // TriggerEmitter's transform.
        l.fishes = new[] { fish, (RectTransform)l.specialFish.transform };
        Go("hook", 300, 300, true, typeof(BoxCollider2D));
        Engine.Step();
        DragTo(fish, new Vector2(0, 300));
        DragTo(l.specialFish, new Vector2(300, 300));
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level316AmpouleOnTheLampWins()
    {
        var l = Make<Level316>("316");
        // The ampoule is dropped on the socket collider at (300, 0), where the inactive far object
        // also sits.
        l.ampul = Box(Go("ampul", -300, 0, true, typeof(TriggerEmitter), typeof(DraggableItemV2))).GetComponent<TriggerEmitter>();
        l.far = Go("far", 300, 0, false);
        Go("socket", 300, 0, true, typeof(BoxCollider2D));
        Engine.Step();
        DragTo(l.ampul, new Vector2(300, 0));
        Engine.Wait(3.5f);
        Assert.True(Passed);
    }

    Level320 Sliders()
    {
        var l = Make<Level320>("320");
        // Target x for each slider: item 0 at 100, item 1 at -100, item 2 at 0.
        l.poses = new[] { 100f, -100f, 0f };
        l.items = new RectTransform[3];
        for (int i = 0; i < 3; i++) l.items[i] = Go<RectTransform>("item" + i, -300, i * 200, true, typeof(DraggableItemV2));
        Engine.Step();
        // Each item starts at x -300 and y 0, 200 or 400 and is released at its target x on the
        // same row, so the caller's time starts with all three in place.
        for (int i = 0; i < 3; i++) DragTo(l.items[i], new Vector2(l.poses[i], i * 200));
        return l;
    }

    [Fact]
    public void Level320HoldingTheThreeSlidersInPlaceWins()
    {
        Sliders();
        Engine.Wait(5.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level320MovingASliderAwayRestartsTheHold()
    {
        var l = Sliders();
        // After 1.5 seconds slider 0 is pulled out to x 300 and back to 100. Another 1.5 seconds
        // later the timer must lie between 1 and 2, not near 3, so it restarted. The range leaves
        // room for the eight frames the two drags step.
        Engine.Wait(1.5f);
        DragTo(l.items[0], new Vector2(300, 0));
        DragTo(l.items[0], new Vector2(100, 0));
        Engine.Wait(1.5f);
        Assert.InRange(l.timer, 1f, 2f);
    }

    Level321 Grid(params int[] taps)
    {
        var l = Make<Level321>("321");
        l.btns = new Image[9];
        // Nine cells in one row at x = -600 to 600; Go adds the ButtonExtended before the Image is
        // looked up.
        for (int i = 0; i < 9; i++) l.btns[i] = Go<Image>("cell" + i, i * 150 - 600, 0, true, typeof(ButtonExtended));
        Engine.Step();
        foreach (int i in taps) Pointer.Click(l.btns[i].gameObject);
        // The 5.5-second wait runs before the grid is returned, so callers assert on the settled
        // state.
        Engine.Wait(5.5f);
        return l;
    }

    [Fact]
    public void Level321LightingTheTwoMiddleCellsWins()
    {
        Grid(3, 4);
        Assert.True(Passed);
    }

    [Fact]
    public void Level321AnExtraCellDoesNotWin()
    {
        // Cell 5 is tapped after the two winning cells; it must stay white and the level must not
        // pass.
        var l = Grid(3, 4, 5);
        Assert.Equal(Color.white, l.btns[5].color);
        Assert.False(Passed);
    }

    [Fact]
    public void Level334RippingOffTheSixArmsWins()
    {
        var l = Make<Level334>("334");
        l.body = Go<Image>("body");
        l.arms = new SwipeableItemV2[6];
        for (int i = 0; i < 6; i++)
        {
            l.arms[i] = Go<SwipeableItemV2>("arm" + i, i * 150 - 400, -300);
            // Each arm gets a child Image named "hand", created under the arm rather than under
            // root.
            UI<Image>("hand", l.arms[i].transform);
        }
        Engine.Step();
        // Every arm is swiped upward in turn, each swipe stepping one frame.
        foreach (var arm in l.arms) Swipe(arm);
        Engine.Wait(7.5f);
        Assert.True(Passed);
    }

    [Fact]
    public void Lv26FillingTheFridgeWins()
    {
        // Built by hand instead of with Make: Boot and root are set directly, and no level fields
        // are filled by reflection.
        Boot("26");
        root = UI<RectTransform>("Level26");
        // Lv26_fil is added after Box, so the elephant already has its trigger collider and Image
        // when the component is attached.
        var fil = Box(Go("elephant", 300, 0, true, typeof(Image), typeof(AudioSource))).AddComponent<Lv26_fil>();
        fil.corr = game.correctPrefab;
        fil.fridge = Go<Image>("fridge", 300, 300);
        // The trunk is tagged "Player" and dragged onto the elephant at (300, 0).
        var trunk = Box(Go("trunk", -300, 0, true, typeof(DraggableItem)), "Player");
        Engine.Step();
        DragTo(trunk.transform, new Vector2(300, 0));
        Engine.Wait(4.5f);
        Assert.True(Passed);
    }
}
