/*
 * Checks the shared level helpers one rule at a time: dragging, multi-touch and drag reset on the
 * draggable items, press and release reports from the extended buttons and collider triggers,
 * clamped rotation, trigger and swipe events, shake detection, one-shot listeners, timed actions
 * and destruction, object swapping, and clip playback through AudioManager. Input comes in through
 * Pointer and Input, and time moves through Engine.Step and Engine.Wait. Each assert therefore
 * follows the frame that should have applied the input.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The rules of the level helpers that the level scripts rest on.</summary>
public class HelperTests : LevelTest
{
    /// <summary>
    /// Reads the world position as a Vector2 and drops z, so the asserts compare only x and y.
    /// </summary>
    static Vector2 At(Component c) => c.transform.position;

    /// <summary>
    /// The Engine.Step between drag and release lets the item apply the move before the finger
    /// lifts.
    /// </summary>
    static void Swipe(GameObject go, Vector2 from, Vector2 to)
    {
        Pointer.Press(go, from);
        Pointer.Drag(to);
        Engine.Step();
        Pointer.Release(to);
    }

    [Fact]
    public void ADraggedItemFollowsTheFingerFromWhereItWasGrabbedAndStaysInItsBox()
    {
        Obj("Canvas");
        var box = UI<RectTransform>("box");
        box.sizeDelta = new Vector2(400, 200);
        var item = Add<DraggableItem>("item");
        item.transform.position = new Vector2(10, 10);
        item.constrainPosition = true;
        item.constaintsRect = box;
        Engine.Step();
        // The item stands at (10, 10) but is grabbed at the origin, so it keeps that (10, 10)
        // offset: a drag to (50, 30) puts it at (60, 40).
        Pointer.Press(item.gameObject, Vector2.zero);
        Pointer.Drag(new Vector2(50, 30));
        Engine.Step();
        Assert.Equal(new Vector2(60, 40), At(item));
        // Without the box this would be (510, −490). The 400 by 200 box around the origin keeps x
        // within ±200 and y within ±100, which gives (200, −100).
        Pointer.Drag(new Vector2(500, -500));
        Engine.Step();
        Assert.Equal(new Vector2(200, -100), At(item));
    }

    [Fact]
    public void WithMultiTouchADraggedItemFollowsTheMouseOrItsOwnFinger()
    {
        var item = Add<DraggableItem>("item");
        var item2 = Add<DraggableItemV2>("item2");
        item2.supportMultiTouch = true;
        item2.transform.position = new Vector2(500, 0);
        Engine.Step();
        // Pointer id −1 is the mouse, and the plain DraggableItem follows it.
        Pointer.Press(item.gameObject, Vector2.zero, -1);
        Pointer.Drag(new Vector2(50, 30), -1);
        Engine.Step();
        Assert.Equal(new Vector2(50, 30), At(item));
        // Finger 0 touches empty space and lifts while finger 1 holds item2. That release must not
        // end item2's drag, which then follows finger 1 from (500, 0) to (600, 100).
        Pointer.Press(null, new Vector2(-500, 0), 0);
        Pointer.Press(item2.gameObject, new Vector2(500, 0), 1);
        Pointer.Release(new Vector2(-500, 0), 0);
        Engine.Step();
        Pointer.Drag(new Vector2(600, 100), 1);
        Engine.Step();
        Assert.Equal(new Vector2(600, 100), At(item2));
    }

    /// <summary>Drags the item 100 px right and lets go; half way home a new press stops it there;
    /// the next release sends it home.</summary>
    static void AssertGoesHomeAfterRelease(Component item)
    {
        Swipe(item.gameObject, Vector2.zero, new Vector2(100, 0));
        Engine.Wait(0.5f);
        var stopped = At(item);
        // After 0.5 s the item is on its way back, strictly between the drop point and home.
        Assert.InRange(stopped.x, 1f, 99f);
        Pointer.Press(item.gameObject, stopped);
        // While pressed again, the item must not move at all for a full second.
        Engine.Wait(1f);
        Assert.Equal(stopped, At(item));
        Pointer.Release(stopped);
        // Only the second release restarts the return, and the item is home within 1.1 s.
        Engine.Wait(1.1f);
        Assert.Equal(Vector2.zero, At(item));
    }

    [Fact]
    public void DraggableItemResetterBringsItsItemsHomeAfterRelease()
    {
        var item = Add<DraggableItem>("item");
        Add<DraggableItemResetter>("resetter").items = new[] { item };
        Engine.Step();
        AssertGoesHomeAfterRelease(item);
    }

    [Fact]
    public void DraggableItemV2AutoResetBringsItHomeAfterRelease()
    {
        var item = Add<DraggableItemV2>("item");
        item.autoResetPosOnRelease = true;
        Engine.Step();
        AssertGoesHomeAfterRelease(item);
    }

    [Fact]
    public void ButtonExtendedReportsPressAndReleaseOnlyWhenInteractable()
    {
        var button = UI<ButtonExtended>("button");
        int pressed = 0, released = 0;
        button.onPress.AddListener(() => pressed++);
        button.onReleaseExtended.AddListener(data => released++);
        Pointer.Press(button.gameObject, Vector2.zero);
        Assert.True(button.isPressing);
        Pointer.Release(Vector2.zero);
        Assert.False(button.isPressing);
        button.interactable = false;
        Pointer.Click(button.gameObject);
        // Press and release are each counted once; the click made while the button is not
        // interactable adds nothing.
        Assert.Equal((1, 1), (pressed, released));
    }

    [Fact]
    public void ButtonTriggerAndDraggableTriggerForwardTheMouseMessages()
    {
        Add<Camera>("Main Camera").tag = "MainCamera";
        var button = Add<BoxCollider2D>("button").gameObject.AddComponent<ButtonTrigger>();
        string log = "";
        button.onEnter.AddListener(() => log += "enter ");
        button.onPress.AddListener(() => log += "press ");
        button.onRelease.AddListener(() => log += "release ");
        button.onExit.AddListener(() => log += "exit");
        var dragged = Add<BoxCollider2D>("dragged").gameObject.AddComponent<DraggableTrigger>();
        dragged.transform.position = new Vector2(100, 100);
        int started = 0, ended = 0;
        dragged.DragStartedEvent.AddListener(() => started++);
        dragged.DragEndedEvent.AddListener(() => ended++);
        Engine.Step();

        Pointer.Click(button.gameObject);
        // One click gives all four messages, in the order enter, press, release, exit.
        Assert.Equal("enter press release exit", log);
        Pointer.Press(dragged.gameObject, new Vector2(90, 90));
        Pointer.Drag(new Vector2(190, 290));
        Engine.Step();
        Pointer.Release(new Vector2(190, 290));
        // The item at (100, 100) is grabbed at (90, 90), so the (10, 10) offset carries over and a
        // drop at (190, 290) leaves it at (200, 300). Dragging raises one start event and one end
        // event.
        Assert.Equal(new Vector2(200, 300), At(dragged));
        Assert.Equal((1, 1), (started, ended));
    }

    [Fact]
    public void RotateableItemTurnsWithTheFingerAndClampsItsAngle()
    {
        var canvas = UI<RectTransform>("Canvas");
        var wheel = UI<ButtonExtended>("wheel", canvas).gameObject.AddComponent<RotateableItem>();
        wheel.clampAngle = true;
        wheel.angleMin = -30;
        wheel.angleMax = 30;
        Engine.Step();
        Pointer.Press(wheel.gameObject, new Vector2(100, 0));
        Pointer.Drag(new Vector2(100, -20));
        Engine.Step();
        // The press at (100, 0) sets the reference direction. Moving to (100, −20) turns the wheel
        // by the signed angle between the two, about −11.3°, which is inside the limits.
        Assert.Equal(Vector2.SignedAngle(Vector2.right, new Vector2(100, -20)), wheel.angle, 3);
        Pointer.Drag(new Vector2(0, 100));
        Engine.Step();
        // (0, 100) is 90° from the start, beyond angleMax, so both angle and the z rotation stop
        // at 30.
        Assert.Equal(30f, wheel.angle, 3);
        Assert.Equal(30f, wheel.transform.localRotation.eulerAngles.z, 3);
    }

    [Fact]
    public void TriggerEmitterRaisesEnterAndExitAndNothingOnceDisabled()
    {
        var emitter = Add<BoxCollider2D>("emitter").gameObject.AddComponent<TriggerEmitter>();
        emitter.GetComponent<BoxCollider2D>().isTrigger = true;
        var other = Add<BoxCollider2D>("other");
        other.transform.position = new Vector2(5, 0);
        string log = "";
        emitter.OnTriggerEnter2d.AddListener(c => log += "enter " + c.name + " ");
        emitter.OnTriggerExit2d.AddListener(c => log += "exit " + c.name + " ");
        // The second pass runs with the emitter disabled and must log nothing, so the log holds
        // just one enter and one exit.
        for (int i = 0; i < 2; i++)
        {
            other.transform.position = Vector2.zero;
            Engine.Step(2);
            other.transform.position = new Vector2(5, 0);
            Engine.Step(2);
            emitter.enabled = false;
        }
        Assert.Equal("enter other exit other ", log);
    }

    [Fact]
    public void ASwipeRaisesOnSwipedOnceUntilRearmedAndItsDirectionEachTime()
    {
        var item = Add<SwipeableItem>("item");
        var up = new SwipeableItem.SwipeOption { direction = Vector2.up };
        item.swipeOptions.Add(up);
        int swiped = 0, upwards = 0;
        item.onSwiped.AddListener(() => swiped++);
        up.onSwiped.AddListener(() => upwards++);
        Swipe(item.gameObject, Vector2.zero, new Vector2(0, 20));
        // The short swipe raises neither event.
        Assert.Equal((0, 0), (swiped, upwards));
        Swipe(item.gameObject, Vector2.zero, new Vector2(10, 100));
        // The upward swipe raises both events. The rightward swipe after it raises neither,
        // because isEventSent stays set until it is cleared by hand.
        Swipe(item.gameObject, Vector2.zero, new Vector2(100, 0));
        Assert.Equal((1, 1), (swiped, upwards));
        item.isEventSent = false;
        Swipe(item.gameObject, Vector2.zero, new Vector2(0, 100));
        Assert.Equal((2, 2), (swiped, upwards));
    }

    [Fact]
    public void AShakeRaisesOnShake()
    {
        int shakes = 0;
        Add<ShakeDetector>("phone").onShake.AddListener(() => shakes++);
        Input.acceleration = new Vector3(0.1f, -0.9f, 0);
        // A steady reading near (0.1, −0.9, 0) over 20 frames counts as no shake; a single frame
        // at (2, 1, 0) counts as exactly one.
        Engine.Step(20);
        Assert.Equal(0, shakes);
        Input.acceleration = new Vector3(2, 1, 0);
        Engine.Step();
        Assert.Equal(1, shakes);
    }

    [Fact]
    public void AddListenerOnceRunsOnce()
    {
        var e = new UnityEvent();
        int runs = 0;
        e.AddListenerOnce(() => runs++);
        e.Invoke();
        e.Invoke();
        Assert.Equal(1, runs);
    }

    [Fact]
    public void WaitAndDoRunsItsActionAfterItsTime()
    {
        bool done = false;
        Add<DestroySelf>("host").WaitAndDo(1f, () => done = true);
        // Waits of 0.9 s and then 0.2 s more land just before and just after the 1 s mark.
        Engine.Wait(0.9f);
        Assert.False(done);
        Engine.Wait(0.2f);
        Assert.True(done);
    }

    [Fact]
    public void ReplaceWithShowsTheOtherInstead()
    {
        var before = Obj("before");
        var after = Obj("after");
        after.SetActive(false);
        before.ReplaceWith(after);
        Assert.False(before.activeSelf);
        Assert.True(after.activeSelf);
    }

    [Fact]
    public void AutoDestroySelfDestroysItsObjectAfterItsTimeThenRunsItsListeners()
    {
        // SetTime returns the component, so the chained call keeps a reference to it in effect.
        var effect = Add<AutoDestroySelf>("effect").SetTime(1f);
        int runs = 0;
        effect.OnDestroyed(() => runs++);
        Engine.Wait(0.9f);
        Assert.Equal(0, runs);
        Engine.Wait(0.2f);
        Assert.Equal(1, runs);
        // Once destroyed, the component compares equal to null, and the listener has run exactly
        // once.
        Assert.True(effect == null);
    }

    [Fact]
    public void APlayedClipGoesThroughAudioManagerSoItsStopStopsIt()
    {
        // AudioManager.instance comes from the boot scene, so the scene is built and started
        // first.
        BootScene.Build();
        Engine.Step();
        var clip = Clip("ding", 5f);
        clip.Play(0.5f);
        // Play routes the clip through one of AudioManager's AudioSources at the given volume,
        // which is why AudioManager.Stop can find and stop it.
        var source = System.Array.Find(AudioManager.instance.GetComponents<AudioSource>(), s => s.clip == clip);
        Assert.True(source.isPlaying);
        Assert.Equal(0.5f, source.volume);
        AudioManager.instance.Stop(clip);
        Assert.False(source.isPlaying);
    }
}
