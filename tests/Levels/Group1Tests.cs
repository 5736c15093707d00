/*
 * Plays the first group of levels from start to finish. Each scene builder boots the game at the
 * level's code name, builds only the objects that level's script reads, wires in the game's
 * correct and wrong prefabs, and steps a frame so Start runs. The tests then drive taps, drags,
 * held presses, tilts and touches. They wait past the level's timed win before checking Passed,
 * the WrongEffect or CorrectEffect clones, or the sprites and flags a level swaps. Wrong-answer
 * tests wait just as long and expect Passed to stay false.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Group1Tests : LevelTest
{
    /// <summary>
    /// Builds a UI object with a BoxCollider2D at the anchored position. The trigger argument sets
    /// isTrigger, and any extra components are added after the collider.
    /// </summary>
    static GameObject Box(string name, Transform parent, float x, float y, bool trigger, params Type[] types)
    {
        var box = UI<BoxCollider2D>(name, parent, x, y);
        box.isTrigger = trigger;
        foreach (var t in types) box.gameObject.AddComponent(t);
        return box.gameObject;
    }

    /// <summary>
    /// Looks only among direct children for an instantiated prefab, whose name carries the (Clone)
    /// suffix.
    /// </summary>
    static bool Shown(Component parent, string prefab) => parent.transform.Find(prefab + "(Clone)") != null;

    /// <summary>
    /// Ten buttons named n0 to n9, so each digit's value is its index in the array.
    /// </summary>
    static Button[] Pad(Transform parent) => Enumerable.Range(0, 10).Select(i => UI<Button>("n" + i, parent)).ToArray();

    static void Type(Button[] pad, string digits)
    {
        // c − '0' turns each digit character into its button index, so only digits may be passed.
        foreach (var c in digits) Pointer.Click(pad[c - '0'].gameObject);
    }

    /// <summary>
    /// Fingers 0 and 1 press and neither is released, so both buttons stay held for the rest of the
    /// test.
    /// </summary>
    static void HoldBoth(Component a, Component b)
    {
        Pointer.Press(a.gameObject, Vector2.zero, 0);
        Pointer.Press(b.gameObject, Vector2.zero, 1);
    }

    Level3 Level3Scene()
    {
        // Boot looks up code name 3. The level script's references are then wired by hand, and the
        // explanation starts hidden.
        Boot("3");
        var level = Add<Level3>("Level3");
        level.inputField = UI<TextMeshProUGUI>("input", level.transform);
        level.plusButton = UI<Button>("plus", level.transform);
        level.minusButton = UI<Button>("minus", level.transform);
        level.submitButton = UI<Button>("submit", level.transform);
        level.explainStuff = Obj("explain", level.transform);
        level.explainStuff.SetActive(false);
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level3CountingToTheAnswerWins()
    {
        var level = Level3Scene();
        // Eight plus taps show 8, the count this level accepts, and the 4.5 s wait covers the
        // effect before the pass.
        for (int i = 0; i < 8; i++) Pointer.Click(level.plusButton.gameObject);
        Assert.Equal("8", level.inputField.text);
        Pointer.Click(level.submitButton.gameObject);
        Engine.Wait(4.5f);
        Assert.True(Passed);
        Assert.Equal(2, game.currentLevel);
    }

    [Fact]
    public void Level3WrongCountShowsWrongEffect()
    {
        var level = Level3Scene();
        for (int i = 0; i < 5; i++) Pointer.Click(level.plusButton.gameObject);
        Pointer.Click(level.submitButton.gameObject);
        Engine.Step();
        Assert.True(Shown(level, "WrongEffect"));
        // A wrong count shows the WrongEffect clone on the next frame and leaves the explanation
        // hidden.
        Assert.False(level.explainStuff.activeSelf);
        Engine.Wait(4.5f);
        Assert.False(Passed);
    }

    Level4_Sun SunScene()
    {
        Boot("4");
        var root = Add<Level4>("Level4").transform;
        // The sun is a draggable trigger at the origin with a cloud collider 60 units away on each
        // side. The closed flower is shown and the open one is hidden.
        var sun = Box("sun", root, 0, 0, true, typeof(DraggableItem)).AddComponent<Level4_Sun>();
        sun.flowerClose = Obj("close", root);
        sun.flowerOpen = Obj("open", root);
        sun.flowerOpen.SetActive(false);
        foreach (var (x, y) in new[] { (60f, 0f), (-60f, 0f), (0f, 60f), (0f, -60f) }) Box("cloud", root, x, y, false);
        Engine.Step(2);
        return sun;
    }

    [Fact]
    public void Level4DraggingTheSunOffTheCloudsOpensTheFlowerAndWins()
    {
        var sun = SunScene();
        // Dropped at (500, 500), far from every cloud, the sun opens the flower at once, and the
        // level passes after its 3 s wait.
        DragTo(sun, 500, 500);
        Assert.True(sun.flowerOpen.activeSelf);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level4SunDraggedBackOntoACloudKeepsTheFlowerClosed()
    {
        var sun = SunScene();
        DragTo(sun, 60, 60);
        DragTo(sun, 0, 0);
        DragTo(sun, 60, 60);
        // Drops next to the clouds, and back at the start, keep the flower closed; only the far
        // drop opens it.
        Assert.False(sun.flowerOpen.activeSelf);
        DragTo(sun, 500, 500);
        Assert.True(sun.flowerOpen.activeSelf);
    }

    Level8 Level8Scene()
    {
        Boot("8");
        var level = Add<Level8>("Level8");
        level.snapSound = Clip();
        level.correctPrefab = game.correctPrefab;
        // Each part is a draggable trigger at y −300 with a sprite child and its own script. Its
        // target is a plain collider at y 300 whose tag is the same string as its name. The part's
        // DraggableItem is returned.
        DraggableItem Part<T>(string tag, float x) where T : Component
        {
            Box(tag, level.transform, x, 300, false).tag = tag;
            var part = Box(tag + "Part", level.transform, x, -300, true, typeof(DraggableItem));
            Obj("sprite", part.transform);
            part.AddComponent<T>();
            return part.GetComponent<DraggableItem>();
        }
        level.kulak = Part<Level8_Kulak>("Level8_KulakPos", -300);
        level.burun = Part<Level8_Burun>("Level8_BurunPos", 0);
        level.goz = Part<Level8_Goz>("Level8_GozPos", 300);
        Engine.Step();
        // All three parts are dropped on their targets here, so every test starts from the
        // completed face.
        DragTo(level.kulak, -300, 300);
        DragTo(level.burun, 0, 300);
        DragTo(level.goz, 300, 300);
        return level;
    }

    [Fact]
    public void Level8SnappingEarNoseAndEyeWins()
    {
        Level8Scene();
        Engine.Wait(3.6f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level8PartLeavingItsTargetCancelsTheWin()
    {
        var level = Level8Scene();
        // Pulling the eye off its target right after the face is completed cancels the win: the
        // ear's DraggableItem stays enabled and nothing passes after 4 s.
        DragTo(level.goz, 600, -300);
        Engine.Wait(4f);
        Assert.True(level.kulak.enabled);
        Assert.False(Passed);
    }

    [Fact]
    public void Level12BlueBallOntoPlayerWins()
    {
        Boot("12");
        var root = Obj("Level12").transform;
        var ball = Box("blue", root, 0, -300, true, typeof(DraggableItem), typeof(Image)).AddComponent<Level12_BlueBall>();
        ball.corr = game.correctPrefab;
        ball.green = Sprite("green");
        Box("red", root, 0, 300, false).tag = "Player";
        Engine.Step();
        DragTo(ball, 0, 300);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level14CuriosityDraggedOntoTheCatWins()
    {
        Boot("14");
        var root = Obj("Level14").transform;
        var curiosity = Box("curiosity", root, 0, -300, true, typeof(DraggableItem)).AddComponent<Level14_Curiousity>();
        curiosity.miyav = Clip();
        curiosity.die = Clip();
        curiosity.corr = game.correctPrefab;
        curiosity.deadCat = Sprite("dead");
        curiosity.panel = root;
        var cat = Box("cat", root, 0, 300, false, typeof(Image));
        cat.tag = "Player";
        Engine.Step();
        DragTo(curiosity, 0, 300);
        // On contact the cat's Image takes the deadCat sprite at once, before the timed pass.
        Assert.Equal(curiosity.deadCat, cat.GetComponent<Image>().sprite);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level16TappingTheButtonWins()
    {
        Boot("16");
        // The script's object carries its own Button and AudioSource.
        var buton = Obj("buton", null, typeof(RectTransform), typeof(Button), typeof(AudioSource)).AddComponent<Level16_Buton>();
        buton.parent = buton.transform;
        buton.cizt = Obj("cizt");
        buton.corr = game.correctPrefab;
        Engine.Step();
        Pointer.Click(buton.gameObject);
        Engine.Wait(4.1f);
        Assert.True(Passed);
    }

    Transform HundredScene()
    {
        Boot("17");
        var root = Obj("Level17").transform;
        // The "100" target is a trigger at y 300. The draggable item starts at y −300 and is
        // returned so the tests can move it.
        var hundred = Box("100", root, 0, 300, true).AddComponent<Level17_100>();
        hundred.ses = Clip();
        hundred.stuff = Obj("stuff", root);
        hundred.corr = game.correctPrefab;
        hundred.parent = root;
        var item = Box("item", root, 0, -300, false, typeof(DraggableItem));
        Engine.Step();
        return item.transform;
    }

    [Fact]
    public void Level17DroppingOntoTheHundredWins()
    {
        var item = HundredScene();
        DragTo(item, 0, 300);
        Engine.Wait(3.6f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level17DroppingOntoTheHundredAgainShowsOneSuccess()
    {
        var item = HundredScene();
        DragTo(item, 0, 300);
        DragTo(item, 0, -300);
        // Dropping on the hundred, then away, then back again must still leave only one
        // CorrectEffect after 0.6 s.
        DragTo(item, 0, 300);
        Engine.Wait(0.6f);
        Assert.Equal(1, CorrectMarks());
    }

    [Fact]
    public void Level19TurningThePhoneUpsideDownWins()
    {
        Boot("19");
        var level = Obj("Level19", null, typeof(AudioSource)).AddComponent<Level19>();
        level.corr = game.correctPrefab;
        level.gozyasi = UI<RawImage>("tear", level.transform).GetComponent<RectTransform>();
        level.baby = UI<Image>("baby", level.transform);
        level.babySmiling = Sprite("smiling");
        level.smileSound = Clip();
        Engine.Step();
        Input.deviceOrientation = DeviceOrientation.PortraitUpsideDown;
        // After 3.1 s upside down the baby is smiling, and the pass comes after a second wait of
        // the same length.
        Engine.Wait(3.1f);
        Assert.Equal(level.babySmiling, level.baby.sprite);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    Level21 Level21Scene()
    {
        Boot("21");
        var level = Add<Level21>("Level21");
        // Only the English answer is set, which is enough because every test starts in English.
        level.correctAnswer = new Language_String_Dict { [Strings.Language.EN] = "2580" };
        level.inputField = UI<TextMeshProUGUI>("input", level.transform);
        level.numpadButtons = Pad(level.transform);
        level.clearButton = UI<Button>("clear", level.transform);
        level.okButton = UI<Button>("ok", level.transform);
        level.correctIconPrefab = game.correctPrefab;
        level.wrongIconPrefab = game.wrongPrefab;
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level21TypingTheCodeWins()
    {
        var level = Level21Scene();
        Type(level.numpadButtons, "2580");
        Pointer.Click(level.okButton.gameObject);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level21WrongCodeShowsWrongIconAndKeepsText()
    {
        var level = Level21Scene();
        Type(level.numpadButtons, "2581");
        Pointer.Click(level.okButton.gameObject);
        Engine.Step();
        Assert.True(Shown(level, "WrongEffect"));
        // A wrong code shows the WrongEffect and leaves the typed digits in the field.
        Assert.Equal("2581", level.inputField.text);
        Engine.Wait(3.1f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level22HoldingBothButtonsWins()
    {
        Boot("22");
        var level = Obj("Level22", null, typeof(AudioSource)).AddComponent<Level22>();
        level.corr = game.correctPrefab;
        level.btn1 = UI<ButtonExtended>("btn1", level.transform);
        level.btn2 = UI<ButtonExtended>("btn2", level.transform);
        level.ekran = Obj("ekran", level.transform);
        level.ekran.SetActive(false);
        Engine.Step();
        HoldBoth(level.btn1, level.btn2);
        // The screen object shows while both buttons are held, and the win needs about 5 s more.
        Assert.True(level.ekran.activeSelf);
        Engine.Wait(5.1f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level23PlayerOntoRedWins()
    {
        Boot("23");
        var root = Obj("Level23").transform;
        // The red trigger holds the correct prefab, and the Player-tagged draggable is dragged
        // onto it.
        Box("red", root, 0, 300, true).AddComponent<Level23_red>().corr = game.correctPrefab;
        var player = Box("player", root, 0, -300, false, typeof(DraggableItem));
        player.tag = "Player";
        Engine.Step();
        DragTo(player.transform, 0, 300);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    Level24 Level24Scene()
    {
        Boot("24");
        var level = Add<Level24>("Level24");
        level.inputField = UI<TextMeshProUGUI>("input", level.transform);
        // Level24 reuses the same numpad builder as Level21.
        level.numpadButtons = Pad(level.transform);
        level.clearButton = UI<Button>("clear", level.transform);
        level.okButton = UI<Button>("ok", level.transform);
        level.correctIconPrefab = game.correctPrefab;
        level.wrongIconPrefab = game.wrongPrefab;
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level24Typing67Wins()
    {
        var level = Level24Scene();
        Type(level.numpadButtons, "67");
        Pointer.Click(level.okButton.gameObject);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level24WrongNumberShowsWrongIcon()
    {
        var level = Level24Scene();
        // 067 must not be accepted as 67: with the leading zero it is a wrong answer.
        Type(level.numpadButtons, "067");
        Pointer.Click(level.okButton.gameObject);
        Engine.Step();
        Assert.True(Shown(level, "WrongEffect"));
        Engine.Wait(3.1f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level27LightingTwoLampsAndDraggingTheThirdAwayWins()
    {
        Boot("27");
        var level = Add<Level27>("Level27");
        // Each switch is a Button on an Image object.
        Button Switch(string name) => UI<Image>(name, level.transform).gameObject.AddComponent<Button>();
        level.btn1 = Switch("btn1");
        level.btn2 = Switch("btn2");
        level.btn3 = Switch("btn3");
        level.btn4 = Switch("btn4");
        level.lamba1 = UI<Image>("lamba1", level.transform);
        level.lamba2 = UI<Image>("lamba2", level.transform);
        var panel = UI<RectTransform>("panel", level.transform);
        // The panel is 600 by 600 around the origin, so dropping lamba3 at x = 400 takes it past
        // the panel's right edge at 300.
        panel.sizeDelta = new Vector2(600, 600);
        level.lamba3 = UI<Image>("lamba3", panel);
        level.lamba3.gameObject.AddComponent<DraggableItem>();
        // lamba3 is a draggable Image inside the panel, and its script holds a reference to the
        // level.
        level.lamba3.gameObject.AddComponent<Level27_lamba3>().Level27 = level;
        Engine.Step();
        Pointer.Click(level.btn4.gameObject);
        Engine.Step();
        // Tapping btn4 alone gives no CorrectEffect; the win comes only after lamba3 leaves the
        // panel.
        Assert.False(Shown(level, "CorrectEffect"));
        DragTo(level.lamba3, 400, 0);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level29DroppingOntoASheepWins()
    {
        Boot("29");
        var root = Obj("Level29").transform;
        var sheep = Box("sheep", root, 0, 300, true, typeof(Image)).AddComponent<Level29_Sheep>();
        sheep.sound = Clip();
        sheep.black = Sprite("black");
        var item = Box("item", root, 0, -300, false, typeof(DraggableItem));
        Engine.Step();
        DragTo(item.transform, 0, 300);
        // The sheep turns black as soon as the item lands on it, and the pass needs 4.6 s.
        Assert.Equal(sheep.black, sheep.GetComponent<Image>().sprite);
        Engine.Wait(4.6f);
        Assert.True(Passed);
    }

    Level30_truck TruckScene()
    {
        Boot("30");
        var root = Obj("Level30").transform;
        // The truck is a draggable collider at y −300 and the garage is a trigger at y 300.
        var truck = Box("truck", root, 0, -300, false, typeof(DraggableItem)).AddComponent<Level30_truck>();
        Box("garage", root, 0, 300, true);
        Engine.Step();
        return truck;
    }

    [Fact]
    public void Level30DraggingTheTruckIntoTheGarageWins()
    {
        var truck = TruckScene();
        DragTo(truck, 0, 300);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level30PinchingAfterAThirdFingerLiftsScalesTheTruckFromThePinchStart()
    {
        var truck = TruckScene();
        // Finger 0 holds the truck at (0, −300) while fingers 1 and 2 touch down; lifting finger 2
        // leaves a two-finger pinch.
        Pointer.Press(truck.gameObject, truck.transform.position, 0);
        Input.TouchDown(1, new Vector2(100, -300));
        Input.TouchDown(2, new Vector2(-100, -300));
        Engine.Step();
        Input.TouchUp(2, new Vector2(-100, -300));
        Engine.Step(2);
        // The pinch starts once finger 2 is up, with finger 1 100 units from finger 0. Moving
        // finger 1 to 130 units away gives a scale of 130 / 100 = 1.3.
        Input.TouchMove(1, new Vector2(130, -300));
        Engine.Step();
        Assert.Equal(1.3f, truck.transform.localScale.x, 3);
    }

    Level32 Level32Scene()
    {
        Boot("32");
        var level = Obj("Level32", null, typeof(AudioSource)).AddComponent<Level32>();
        level.a = UI<Image>("a", level.transform).gameObject.AddComponent<Button>();
        level.b = Sprite("b");
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level32TurningToLandscapeRightWins()
    {
        Level32Scene();
        // Turning the phone to LandscapeRight solves the level, and 4.6 s covers the pass.
        Input.deviceOrientation = DeviceOrientation.LandscapeRight;
        Engine.Wait(4.6f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level32TappingTheButtonShowsWrongEffect()
    {
        var level = Level32Scene();
        // Tapping the visible button is the wrong answer and shows WrongEffect.
        Pointer.Click(level.a.gameObject);
        Engine.Step();
        Assert.True(Shown(level, "WrongEffect"));
        Engine.Wait(3.1f);
        Assert.False(Passed);
    }

    [Fact]
    public void Level32CloudDraggedOntoPlayerWins()
    {
        Boot("32");
        var root = Obj("Level32").transform;
        // The cloud carries its own DraggableItem and AudioSource. Its Animator and the ciglik
        // source are separate objects under the root.
        var cloud = Box("cloud", root, 0, 300, false, typeof(DraggableItem), typeof(AudioSource)).AddComponent<Level32_new_cloud>();
        cloud.anim = Add<Animator>("anim", root);
        cloud.ciglikSource = Add<AudioSource>("ciglik", root);
        cloud.gulmeClip = Clip();
        // Gravity is set to zero so the Player body stays where it is while the cloud is dropped
        // on it.
        var player = Box("player", root, 0, -300, false, typeof(Rigidbody2D));
        player.tag = "Player";
        player.GetComponent<Rigidbody2D>().gravityScale = 0;
        Engine.Step();
        DragTo(cloud, 0, -300);
        Assert.Equal("anim", cloud.anim.currentState);
        Engine.Wait(4.4f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level33TurningToLandscapeLeftOpensTheDoor()
    {
        Boot("33");
        var level = Obj("Level33", null, typeof(AudioSource)).AddComponent<Level33>();
        level.door = UI<Image>("door", level.transform);
        // The door's collider starts disabled. Turning to LandscapeLeft swaps in the open sprite
        // and enables the collider within two frames.
        level.door.gameObject.AddComponent<BoxCollider2D>().enabled = false;
        level.kedi = UI<Image>("kedi", level.transform);
        level.doorOpen = Sprite("open");
        level.kediSmile = Sprite("smile");
        level.miyav = Clip();
        Engine.Step();
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Engine.Step(2);
        Assert.Equal(level.doorOpen, level.door.sprite);
        Assert.True(level.door.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void Level35HoldingBothButtonsWins()
    {
        Boot("35");
        var level = Add<Level35>("Level35");
        level.btn1 = UI<ButtonExtended>("btn1", level.transform);
        level.btn2 = UI<ButtonExtended>("btn2", level.transform);
        Engine.Step();
        HoldBoth(level.btn1, level.btn2);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    Level36 Level36Scene(int count)
    {
        Boot("36");
        var level = Obj("Level36", null, typeof(Animator)).AddComponent<Level36>();
        level.inputField = UI<TextMeshProUGUI>("input", level.transform);
        level.plusButton = UI<Button>("plus", level.transform);
        level.minusButton = UI<Button>("minus", level.transform);
        level.submitButton = UI<Button>("submit", level.transform);
        Engine.Step();
        // Taps plus count times, submits, and steps one frame, so the tests see the result or the
        // WrongEffect straight away.
        for (int i = 0; i < count; i++) Pointer.Click(level.plusButton.gameObject);
        Pointer.Click(level.submitButton.gameObject);
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level36CountingToTenWins()
    {
        // Ten taps is the accepted count; nine shows WrongEffect.
        Level36Scene(10);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level36WrongCountShowsWrongEffect()
    {
        var level = Level36Scene(9);
        Assert.True(Shown(level, "WrongEffect"));
        Engine.Wait(3.1f);
        Assert.False(Passed);
    }

    Level37_1 Level37Scene()
    {
        Boot("37");
        var root = Obj("Level37").transform;
        // The hold object has a RectTransform and an AudioSource, with a fill Image as its first
        // child, which the release test reads back.
        var hold = Obj("hold", root, typeof(RectTransform), typeof(AudioSource)).AddComponent<Level37_1>();
        UI<Image>("fill", hold.transform);
        Engine.Step();
        // The press is never released here, so in the win test the hold keeps running.
        Pointer.Press(hold.gameObject, Vector2.zero);
        return hold;
    }

    [Fact]
    public void Level37HoldingForTwoSecondsWins()
    {
        var hold = Level37Scene();
        Engine.Wait(2.1f);
        // After 2.1 s of holding, the hold object has switched itself off, and the pass follows
        // about 3 s later.
        Assert.False(hold.gameObject.activeSelf);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level37ReleasingEarlyResetsTheColour()
    {
        var hold = Level37Scene();
        Engine.Wait(1f);
        Pointer.Release(Vector2.zero);
        Engine.Wait(4f);
        // Letting go after 1 s sets the fill's colour back to white, and the level does not pass.
        Assert.Equal(Color.white, hold.transform.GetChild(0).GetComponent<Image>().color);
        Assert.False(Passed);
    }

    Level38 Level38Scene()
    {
        Boot("38");
        var level = Add<Level38>("Level38");
        level.btn1 = UI<ButtonExtended>("btn1", level.transform);
        level.btn2 = UI<ButtonExtended>("btn2", level.transform);
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level38HoldingBothButtonsWins()
    {
        var level = Level38Scene();
        HoldBoth(level.btn1, level.btn2);
        Engine.Wait(3.1f);
        Assert.True(Passed);
    }

    [Fact]
    public void Level38LonePressShowsWrongEffect()
    {
        var level = Level38Scene();
        Pointer.Press(level.btn1.gameObject, Vector2.zero);
        Engine.Wait(0.3f);
        // One button held alone shows WrongEffect within 0.3 s.
        Assert.True(Shown(level, "WrongEffect"));
        Engine.Wait(3.1f);
        Assert.False(Passed);
    }

    Level40 Level40Scene()
    {
        Boot("40");
        var level = Obj("Level40", null, typeof(AudioSource)).AddComponent<Level40>();
        // The boy has an Image, an AudioSource and a tears child. The heart starts hidden, and the
        // balloon's script holds a reference back to the level.
        level.boy = Obj("boy", level.transform, typeof(RectTransform), typeof(Image), typeof(AudioSource)).GetComponent<Image>();
        Obj("tears", level.boy.transform);
        level.heart = Obj("heart", level.transform);
        level.heart.SetActive(false);
        var balon = Box("balon", level.transform, 0, 300, true, typeof(Image));
        balon.AddComponent<level40_balon>().Level40 = level;
        level.balon = balon.GetComponent<Image>();
        // The pin starts at (0, −300), below the balloon trigger at (0, 300).
        level.items = new[] { Box("pin", level.transform, 0, -300, false, typeof(DraggableItem)).GetComponent<DraggableItem>() };
        Engine.Step();
        return level;
    }

    [Fact]
    public void Level40PoppingTheBalloonWins()
    {
        var level = Level40Scene();
        DragTo(level.items[0], 0, 300);
        // Popping the balloon brings both the heart and the pass within 6.1 s.
        Engine.Wait(6.1f);
        Assert.True(level.heart.activeSelf);
        Assert.True(Passed);
    }

    [Fact]
    public void Level40ItemDroppedElsewhereGoesBack()
    {
        var level = Level40Scene();
        DragTo(level.items[0], 200, -300);
        Engine.Wait(2.5f);
        // Dropped away from the balloon, the pin is back at its start within 2.5 s.
        Assert.True(level.items[0].transform.position == new Vector3(0, -300, 0));
        Assert.False(Passed);
    }

    [Fact]
    public void Level41ShowsTheLevelNumber()
    {
        Boot("41");
        var level = Add<Level41>("Level41");
        level.levelNumber = new[] { UI<TextMeshProUGUI>("number", level.transform) };
        Engine.Step();
        // The level shows its own number, read from the game's currentLevel.
        Assert.Equal(game.currentLevel.ToString(), level.levelNumber[0].text);
    }
}
