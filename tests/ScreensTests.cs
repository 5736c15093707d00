/*
 * Exercises the screens around play through a booted game. Most tests call Boot, then build the
 * screen under test with Build so its references are filled before Awake. They tap it through
 * Pointer and advance frames or seconds with Engine.Step and Engine.Wait. Then they check coins,
 * levels, PlayerPrefs, opened URLs and recorded Android calls. Android paths are steered by
 * setting Application.platform and canned AndroidJavaObject answers, which AndroidCalls reads
 * back. Reminder tests swap NotificationController.clock for a fixed time, and Dispose puts the
 * real clock back.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Obdatec;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The screens around the levels: the bottom panel and its panels, picker, bonus, rate, texts, audio, exit, reminders.</summary>
public class ScreensTests : LevelTest, IDisposable
{
    /// <summary>
    /// xUnit creates a fresh instance for each test and disposes it afterwards, so resetting the
    /// static clock here keeps a fixed time from leaking into the next test.
    /// </summary>
    public void Dispose()
    {
        NotificationController.clock = () => DateTime.Now;
    }

    /// <summary>
    /// Fills an instance field by name, public or not, so tests can set serialized private
    /// references the way a scene would. A misspelled name makes GetField return null and the
    /// SetValue call throw.
    /// </summary>
    static void Set(object target, string field, object value)
        => target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);

    /// <summary>A component on a new object whose fields are set before its Awake, as a scene's are.</summary>
    static T Build<T>(string name, Transform parent, Action<T> set) where T : Component
    {
        var go = Obj(name, parent, typeof(RectTransform));
        // Unity defers Awake of a component added to an inactive object until that object is
        // activated, so set can fill references before Awake reads them.
        go.SetActive(false);
        var c = go.AddComponent<T>();
        set(c);
        // Activating here runs Awake with the fields already in place; tests that assert right
        // after Build, such as the LocalizeLevel one, depend on this.
        go.SetActive(true);
        return c;
    }

    static Button Btn(string name, Component parent) => UI<Button>(name, parent.transform);

    static void Tap(Component c) => Pointer.Click(c.gameObject);

    static void AndroidAds(bool ready)
    {
        // Code gated on the platform now takes its Android path, and isAdReady queries get the
        // given answer.
        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.SetAnswer("isAdReady", ready);
    }

    static string[] AndroidCalls(string method)
        => AndroidJavaObject.Calls.Where(c => c.method == method).Select(c => string.Join(",", c.args)).ToArray();

    // ---- the bottom panel and its panels ----

    LevelBottomPanel bottom;
    ShowHintPanel hintPanel;
    SkipLevelPanel skipPanel;
    WatchAdPanel adPanel;
    GiftPanel giftPanel;

    void Panels()
    {
        var canvas = UI<Canvas>("Canvas");
        hintPanel = Build<ShowHintPanel>("ShowHintPanel", canvas.transform, p =>
        {
            p.buyButton = Btn("buy", p);
            p.closeButton = Btn("close", p);
            // The hint object carries a LocalizeMe of the hint type, so buying shows the booted
            // level's hint text.
            p.hint = UI<TextMeshProUGUI>("hint", p.transform).gameObject;
            p.hint.AddComponent<LocalizeMe>().itemType = LocalizeMe.ItemType.hint;
        });
        skipPanel = Build<SkipLevelPanel>("SkipLevelPanel", canvas.transform, p => { p.skipButton = Btn("skip", p); p.closeButton = Btn("close", p); });
        adPanel = Build<WatchAdPanel>("WatchAdPanel", canvas.transform, p => { p.watchButton = Btn("watch", p); p.closeButton = Btn("close", p); });
        giftPanel = Build<GiftPanel>("GiftPanel", canvas.transform, p => { p.claimButton = Btn("claim", p); p.closeButton = Btn("close", p); });
        bottom = Build<LevelBottomPanel>("LevelBottomPanel", canvas.transform, b =>
        {
            // Unlike the other three buttons, the hint button sits one level down, under a holder
            // object.
            b.hintButton = Btn("hint", UI<RectTransform>("hintHolder", b.transform));
            b.giftButton = Btn("gift", b);
            b.adButton = Btn("ad", b);
            b.skipButton = Btn("skip", b);
            b.hintCostField = UI<TextMeshProUGUI>("hintCost", b.transform);
            b.skipCostField = UI<TextMeshProUGUI>("skipCost", b.transform);
        });
        // One frame passes before any test reads the cost fields or taps a button.
        Engine.Step();
    }

    [Fact]
    public void BottomPanelButtonsOpenTheirPanelsAndShowTheCosts()
    {
        Boot("3");
        Panels();
        // Prices show with an X prefix, and they match what the tests charge: 15 coins fall to 5
        // for a hint, and 60 fall to 30 for a skip.
        Assert.Equal(("X10", "X30"), (bottom.hintCostField.text, bottom.skipCostField.text));
        // All four panels start hidden; each bottom button must show its own panel.
        Assert.False(hintPanel.gameObject.activeSelf || skipPanel.gameObject.activeSelf || adPanel.gameObject.activeSelf || giftPanel.gameObject.activeSelf);
        Tap(bottom.hintButton);
        Tap(bottom.skipButton);
        Tap(bottom.adButton);
        Tap(bottom.giftButton);
        Assert.True(hintPanel.gameObject.activeSelf && skipPanel.gameObject.activeSelf && adPanel.gameObject.activeSelf && giftPanel.gameObject.activeSelf);
        // An object of this name is expected while the gift panel is open; the gift test checks
        // that closing the panel removes it.
        Assert.NotNull(GameObject.Find("CanvasYuans"));
    }

    [Fact]
    public void AdButtonHidesWhileTheAdIsNotReady()
    {
        // The not-ready answer is set before Boot, so the very first readiness query already
        // fails.
        AndroidAds(false);
        Boot("3");
        Panels();
        Assert.False(bottom.adButton.gameObject.activeSelf);
        // The bottom panel is expected to have queried readiness for this ad id.
        Assert.Contains("dj_mfzs", AndroidCalls("isAdReady"));
    }

    [Fact]
    public void HintPanelShowsTheLevelsHintForItsCost()
    {
        Boot("3");
        Panels();
        game.coins = 15;
        Tap(bottom.hintButton);
        Tap(hintPanel.buyButton);
        Engine.Step();
        // Hint cost is 10, so 15 coins leave 5.
        Assert.Equal(5, game.coins);
        // The hint key follows the booted level, here 3.
        Assert.Equal("hint_3", hintPanel.hint.GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void HintWithTooFewCoinsShowsNothing()
    {
        Boot("3");
        Panels();
        game.coins = 9;
        Tap(bottom.hintButton);
        Tap(hintPanel.buyButton);
        // With 9 coins, one short of the cost, nothing is taken and the hint object stays hidden.
        Assert.Equal(9, game.coins);
        Assert.False(hintPanel.hint.activeSelf);
    }

    [Fact]
    public void SkipPanelSkipsTheLevelForItsCostAndOpensTheNext()
    {
        Boot("3");
        Panels();
        game.coins = 60;
        Tap(bottom.skipButton);
        Tap(skipPanel.skipButton);
        // Two skip taps with 60 coins must still cost only 30; charging twice would leave 0 and
        // fail the check below.
        Tap(skipPanel.skipButton);
        Engine.Step();
        Assert.Equal(30, game.coins);
        // A paid skip marks the level skipped, and it advances both the current and the last
        // unlocked level by one.
        Assert.True(game.IsLevelSkipped(level));
        Assert.Equal(level + 1, game.currentLevel);
        Assert.Equal(level + 1, game.lastUnlockedLevel);
    }

    [Fact]
    public void SkipWithTooFewCoinsSkipsNothing()
    {
        Boot("3");
        Panels();
        game.coins = 29;
        Tap(bottom.skipButton);
        Tap(skipPanel.skipButton);
        Engine.Step();
        // 29 coins is one short of the skip cost of 30, so coins and level stay unchanged.
        Assert.Equal((29, level), (game.coins, game.currentLevel));
        Assert.False(game.IsLevelSkipped(level));
    }

    [Fact]
    public void WatchedAdGivesCoins()
    {
        Boot("3");
        Panels();
        Tap(bottom.adButton);
        Tap(adPanel.watchButton);
        // Coins start at 0 after Boot, so one watched ad is worth 20, and the panel closes itself.
        Assert.Equal(20, game.coins);
        Assert.False(adPanel.gameObject.activeSelf);
    }

    [Fact]
    public void GiftPanelGivesItsGiftOnceAndTakesTheNativeAdAway()
    {
        Boot("3");
        Panels();
        Tap(bottom.giftButton);
        Tap(giftPanel.claimButton);
        Engine.Step();
        Tap(bottom.giftButton);
        Tap(giftPanel.claimButton);
        // Two claims with the panel reopened between them still total 10, so the gift pays out
        // once.
        Assert.Equal(10, game.coins);
        Assert.NotNull(GameObject.Find("CanvasYuans"));
        Tap(giftPanel.closeButton);
        Engine.Step();
        // Closing the gift panel and running one frame removes the object that claiming left in
        // place.
        Assert.Null(GameObject.Find("CanvasYuans"));
    }

    [Fact]
    public void CoinsPanelFollowsTheCoins()
    {
        Boot("3");
        game.coins = 7;
        var text = UI<TextMeshProUGUI>("coins");
        Build<CoinsPanel>("CoinsPanel", null, p => Set(p, "coinsTextField", text));
        Engine.Step();
        Assert.Equal("7", text.text);
        game.coins += 5;
        // No frame passes between the change and this check, so the text must update as soon as
        // coins is assigned: 7 + 5 shows 12.
        Assert.Equal("12", text.text);
    }

    // ---- the level picker ----

    Sprite open = Sprite("open"), locked = Sprite("locked"), skipped = Sprite("skipped");
    LevelsPanel picker;

    GameObject Page(int i) => picker.transform.GetChild(i).gameObject;
    /// <summary>
    /// Maps a 1-based level to its page and its slot in pages of five. Level 7 is page (7-1)/5 = 1,
    /// slot (7-1)%5 = 1; level 5 is page 0, slot 4.
    /// </summary>
    LevelPanel_LevelButton LevelButton(int level) => Page((level - 1) / 5).GetComponent<LevelPage>().buttons[(level - 1) % 5];
    Sprite Look(int level) => LevelButton(level).GetComponent<Image>().sprite;

    void Picker()
    {
        // The levels panel is expected to create one child page from this prefab for every five
        // levels.
        var page = Engine.NewPrefab("LevelPage").AddComponent<LevelPage>();
        page.backButton = Btn("back", page);
        page.forwardButton = Btn("forward", page);
        page.buttons = Enumerable.Range(0, 5).Select(j =>
        {
            var b = UI<LevelPanel_LevelButton>("level" + j, page.transform);
            Set(b, "imageRenderer", b.gameObject.AddComponent<Image>());
            Set(b, "button", b.gameObject.AddComponent<Button>());
            Set(b, "enabledSprite", open);
            Set(b, "disabledSprite", locked);
            Set(b, "skippedSprite", skipped);
            // skippedTextField is a plain object that is expected to be switched on only for
            // skipped levels.
            Set(b, "skippedTextField", Obj("skippedText", b.transform));
            Set(b, "levelTextField", UI<TextMeshProUGUI>("text", b.transform));
            return b;
        }).ToArray();
        picker = Build<LevelsPanel>("LevelsPanel", null, p => Set(p, "levelPagePrefab", page));
        Engine.Step();
    }

    [Fact]
    public void PickerShowsPagesOfFiveAndOpensAnUnlockedLevel()
    {
        Boot("3");
        game.lastUnlockedLevel = 7;
        // Level 2 is marked skipped in PlayerPrefs before the picker is built, so the picker reads
        // it when it fills the buttons.
        PlayerPrefs.SetInt("level_skipped_2", 1);
        Picker();
        // Ceiling of (Count - 2) / 5: a list of 103 gives (101 + 4) / 5 = 21 pages. The test
        // counts two list entries as not pickable.
        int pages = (game.currentLanguageLevelList.Count - 2 + 4) / 5;
        Assert.Equal(pages, picker.transform.childCount);
        // Last unlocked level 7 lies on page 1, so only that page starts visible.
        Assert.True(Page(1).activeSelf && !Page(0).activeSelf);
        // Levels 1 to 7 are open except skipped level 2, and level 8, past the last unlocked
        // level, is locked.
        Assert.Equal(new[] { open, skipped, open, open, open, open, open, locked }, Enumerable.Range(1, 8).Select(Look));
        Assert.True(LevelButton(2).transform.Find("skippedText").gameObject.activeSelf);
        Assert.Equal("Level 6", LevelButton(6).GetComponentInChildren<TextMeshProUGUI>().text);
        Tap(Page(1).GetComponent<LevelPage>().forwardButton);
        Assert.True(Page(2).activeSelf && !Page(1).activeSelf);
        Tap(Page(2).GetComponent<LevelPage>().backButton);
        Assert.True(Page(1).activeSelf);
        Tap(LevelButton(6));
        Engine.Step();
        Assert.Equal(6, game.currentLevel);
        // Picking an unlocked level opens it and removes the picker.
        Assert.Null(GameObject.Find("LevelsPanel"));
    }

    [Fact]
    public void PickerOpensOnThePageThatHoldsTheLastUnlockedLevel()
    {
        Boot("3");
        game.lastUnlockedLevel = 5;
        Picker();
        // Level 5 is page 0, slot 4, so the first page opens, and it hides its back button.
        Assert.True(Page(0).activeSelf && !Page(1).activeSelf);
        Assert.False(Page(0).GetComponent<LevelPage>().backButton.gameObject.activeSelf);
    }

    [Fact]
    public void LockedLevelButtonDoesNothingAndCloseReopensTheCurrentLevel()
    {
        Boot("3");
        Picker();
        // Level 4 is expected to be locked after this boot, so the tap changes nothing.
        Tap(LevelButton(4));
        Engine.Step();
        Assert.NotNull(GameObject.Find("LevelsPanel"));
        picker.Close();
        Engine.Step();
        // Close keeps the current level that was booted.
        Assert.Equal(level, game.currentLevel);
        Assert.Null(GameObject.Find("LevelsPanel"));
    }

    // ---- the bonus screen ----

    BonusPanel Bonus()
    {
        var bonus = Build<BonusPanel>("BonusPanel", null, b =>
        {
            // Each pack needs an Animator, because tapping a pack sets its state to clicked.
            Button Pack(string n) { var p = Btn(n, b); p.gameObject.AddComponent<Animator>(); return p; }
            b.pack1 = Pack("pack1");
            b.pack2 = Pack("pack2");
            b.pack3 = Pack("pack3");
            // No thanks is a text object with a Button added to it, so it is tapped through its
            // game object.
            b.noThanksButton = UI<TextMeshProUGUI>("noThanks", b.transform);
            b.noThanksButton.gameObject.AddComponent<Button>();
            b.collectButton = Btn("collect", b);
            b.rewardTextField = new[] { "r1", "r2", "r3" }.Select(n => UI<TextMeshProUGUI>(n, b.transform)).ToArray();
        });
        Engine.Step();
        return bonus;
    }

    [Fact]
    public void BonusPackRevealedAfterTheAdAndCollectedOpensTheNextLevel()
    {
        Boot("3");
        var bonus = Bonus();
        // The first visit shows x50 in every reward slot, including the third.
        Assert.Equal("x50", bonus.rewardTextField[2].text);
        Tap(bonus.pack2);
        // Choosing one pack disables the other two.
        Assert.False(bonus.pack1.interactable || bonus.pack3.interactable);
        Assert.Equal("clicked", bonus.pack2.GetComponent<Animator>().currentState);
        Engine.Wait(2.6f);
        // After 2.6 s the unpicked packs have shrunk to zero scale and no thanks is hidden.
        Assert.Equal(Vector3.zero, bonus.pack1.transform.localScale);
        Assert.False(bonus.noThanksButton.gameObject.activeSelf);
        Tap(bonus.collectButton);
        Tap(bonus.collectButton);
        // Two collect taps pay 50 only once.
        Assert.Equal(50, game.coins);
        Engine.Wait(1.1f);
        // The next level opens only after the 1.1 s wait.
        Assert.Equal(level + 1, game.currentLevel);
    }

    [Fact]
    public void BonusNoThanksOpensTheNextLevelWithoutCoins()
    {
        Boot("3");
        var bonus = Bonus();
        Engine.Wait(2.1f);
        Tap(bonus.noThanksButton);
        Engine.Step();
        // Declining after the 2.1 s wait leaves coins at 0 and still moves on one level.
        Assert.Equal((0, level + 1), (game.coins, game.currentLevel));
    }

    [Fact]
    public void LaterBonusVisitsGiveTwentyTwentyFiveOrThirty()
    {
        Boot("3");
        Assert.Equal("x50", Bonus().rewardTextField[0].text);
        // Thirty later visits are expected to draw only x20, x25 and x30 and to hit all three;
        // Distinct and OrderBy reduce them to that sorted list.
        var rewards = Enumerable.Range(0, 30).Select(_ => Bonus().rewardTextField[0].text).Distinct().OrderBy(t => t);
        Assert.Equal(new[] { "x20", "x25", "x30" }, rewards);
    }

    // ---- the rate screen and the promo ----

    LevelRate Rate()
    {
        var rate = Build<LevelRate>("LevelRate", null, r =>
        {
            r.correctPrefab = Engine.NewPrefab("effect").AddComponent<AutoDestroySelf>();
            // The effect object destroys itself after one second.
            r.correctPrefab.afterSeconds = 1f;
            r.submitButton = Btn("submit", r);
            // Each star needs an Image so its sprite can switch between empty and full.
            r.stars = Enumerable.Range(0, 5).Select(i => { var s = Btn("star" + i, r); s.gameObject.AddComponent<Image>(); return s; }).ToArray();
            r.starEmpty = Sprite("empty");
            r.starFull = Sprite("full");
        });
        Engine.Step();
        return rate;
    }

    [Fact]
    public void RatingFiveStarsOpensTheStorePageThenTheLevelAfterTheRateScreen()
    {
        Boot("3");
        var rate = Rate();
        Tap(rate.stars[4]);
        Tap(rate.stars[3]);
        // Tapping star five and then star four leaves a rating of four, so the last tap counts:
        // stars 0 to 3 are full and star 4 is empty.
        Assert.Equal(new[] { "full", "full", "full", "full", "empty" }, rate.stars.Select(s => s.image.sprite.name));
        Tap(rate.submitButton);
        Tap(rate.submitButton);
        // Two submit taps open exactly one store page, built from the app's own identifier.
        Assert.Equal(new[] { "market://details?id=" + Application.identifier }, Application.openedURLs);
        Engine.Wait(1.1f);
        // After 1.1 s the game opens the level after the remote rate-after level.
        Assert.Equal(RemoteConfigController.GetRateAfterLevel() + 1, game.currentLevel);
    }

    [Fact]
    public void RatingBelowFourOpensNoStorePage()
    {
        Boot("3");
        var rate = Rate();
        Tap(rate.stars[2]);
        Tap(rate.submitButton);
        Engine.Wait(1.1f);
        // Three stars open no store page, yet the level still advances.
        Assert.Empty(Application.openedURLs);
        Assert.Equal(RemoteConfigController.GetRateAfterLevel() + 1, game.currentLevel);
    }

    [Fact]
    public void PromoPanelOpensItsStoreLink()
    {
        Boot("3");
        var promo = Build<BrainTest2PromoPanel>("promo", null, p => p.btn = UI<ButtonExtended>("btn", p.transform));
        // A press alone, without a full click, is enough to open the store link.
        Pointer.Press(promo.btn.gameObject, Vector2.zero);
        Assert.Equal(new[] { "market://details?id=com.example.braintest" }, Application.openedURLs);
    }

    // ---- texts ----

    [Fact]
    public void LocalizeMeFillsEveryItemType()
    {
        Boot("3");
        // Makes a text with a start value and key, runs one frame, and returns what LocalizeMe
        // wrote.
        string Text(LocalizeMe.ItemType type, string key = "", string start = "")
        {
            var text = UI<TextMeshProUGUI>(type.ToString());
            text.text = start;
            var me = text.gameObject.AddComponent<LocalizeMe>();
            me.itemType = type;
            me.customKey = key;
            Engine.Step();
            return text.text;
        }
        Assert.Equal("Level " + level, Text(LocalizeMe.ItemType.title));
        Assert.Equal("question_3", Text(LocalizeMe.ItemType.question));
        Assert.Equal("hint_3", Text(LocalizeMe.ItemType.hint));
        Assert.Equal("endText_3", Text(LocalizeMe.ItemType.endText));
        Assert.Equal("Level 3", Text(LocalizeMe.ItemType.customWithLevel, "level_title"));
        Assert.Equal("Loading...", Text(LocalizeMe.ItemType.custom, "shop_loading"));
        // shopLoading replaces the start text Buy with the loading string even without a key.
        Assert.Equal("Loading...", Text(LocalizeMe.ItemType.shopLoading, "", "Buy"));
        // The language switches to Arabic only for the last case, so every earlier case runs in
        // the default language. fontOnly keeps its start text and only passes it through
        // ArabicFixer.Fix.
        Strings.curLang = Strings.Language.AR;
        Assert.Equal(ArabicSupport.ArabicFixer.Fix("بيت"), Text(LocalizeMe.ItemType.fontOnly, "", "بيت"));
    }

    [Fact]
    public void LocalizeLevelShowsAndPlacesTheCurrentLanguagesObjects()
    {
        Boot("3");
        Strings.curLang = Strings.Language.TR;
        var items = new LocalizeLevel.ActivateItem { en = Obj("en"), tr = Obj("tr") };
        // Starting with en shown and tr hidden makes the swap below observable.
        items.tr.SetActive(false);
        var move = new LocalizeLevel.MoveItem { item = Obj("item").transform, posEN = Obj("posEN").transform, posTR = Obj("posTR").transform };
        move.posTR.position = new Vector3(3, 4, 0);
        Build<LocalizeLevel>("LocalizeLevel", null, l => { Set(l, "activateItems", new[] { items }); Set(l, "moveItems", new[] { move }); });
        // No frame is stepped, so both the swap and the move have happened by the time Build
        // returns.
        Assert.True(items.tr.activeSelf && !items.en.activeSelf);
        Assert.Equal(new Vector3(3, 4, 0), move.item.position);
    }

    [Fact]
    public void LocalizeSpriteSwapsToTheCurrentLanguagesSprite()
    {
        Boot("3");
        Strings.curLang = Strings.Language.TR;
        var image = UI<Image>("image");
        image.sprite = Sprite("en");
        var local = image.gameObject.AddComponent<LocalizeSprite>();
        local.sprites = new LocalizeSprite.Language_Sprite_Dict { { Strings.Language.TR, Sprite("tr") } };
        // The sprite swap takes one frame.
        Engine.Step();
        Assert.Equal("tr", image.sprite.name);
    }

    // ---- audio ----

    [Fact]
    public void AudioSwitchesAreKeptAndAppliedToTheMixer()
    {
        // The music setting is written before Boot, so the manager reads it as the game starts.
        PlayerPrefs.SetInt("musicOn", 0);
        Boot("3");
        var audio = AudioManager.instance;
        float music, sound;
        audio.masterMixer.GetFloat("musicvol", out music);
        audio.masterMixer.GetFloat("soundvol", out sound);
        // The mixer takes -80 for off and 0 for on.
        Assert.Equal((-80f, 0f), (music, sound));
        audio.SetSoundOn(false);
        audio.SetMusicOn(true);
        audio.masterMixer.GetFloat("musicvol", out music);
        audio.masterMixer.GetFloat("soundvol", out sound);
        Assert.Equal((0f, -80f), (music, sound));
        // The switches are also saved to PlayerPrefs as 1 for on and 0 for off.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("musicOn"), PlayerPrefs.GetInt("soundOn")));
    }

    [Fact]
    public void AudioManagerPlaysNamedSoundsOnPooledSourcesAndStopsAClip()
    {
        Boot("3");
        var audio = AudioManager.instance;
        // The music source is excluded, so only sound effects are counted.
        AudioSource[] Playing() => audio.GetComponents<AudioSource>().Where(s => s.isPlaying && s != audio.musicSource).ToArray();
        audio.PlaySound(AudioManager.SoundType.buttonClick);
        audio.PlaySound(AudioManager.SoundType.buttonClick);
        audio.PlaySound(AudioManager.SoundType.tick);
        // Two clicks in a row play on two sources at the same time.
        Assert.Equal(new[] { "buttonClickSound", "buttonClickSound", "tickSound" }, Playing().Select(s => s.clip.name));
        // Stopping by clip silences both sources playing that clip and leaves the tick sound
        // playing.
        audio.Stop(audio.buttonClickSound);
        Assert.Equal(new[] { "tickSound" }, Playing().Select(s => s.clip.name));
        int sources = audio.GetComponents<AudioSource>().Length;
        Engine.Wait(1f);
        audio.PlaySound(AudioManager.SoundType.snap);
        // After a second, the new sound reuses an idle source instead of adding one.
        Assert.Equal(sources, audio.GetComponents<AudioSource>().Length);
    }

    [Fact]
    public void AudioSourcePooledGrowsOnlyWhileAllItsSourcesPlay()
    {
        Boot("3");
        var pool = Add<AudioSourcePooled>("pool");
        pool.Play(Clip("a"));
        pool.Play(Clip("b"));
        Assert.Equal(2, pool.GetComponents<AudioSource>().Count(s => s.isPlaying));
        Engine.Wait(1f);
        pool.Play(Clip("c"));
        Assert.Equal(new[] { "c" }, pool.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name));
        // The pool grew to two while both sources played; after the wait, c reuses one of them, so
        // the pool stays at two.
        Assert.Equal(2, pool.GetComponents<AudioSource>().Length);
    }

    [Fact]
    public void SoundManagerPlaysAndStopsByNameAndFollowsItsMusicSetting()
    {
        Boot("3");
        Sound_QQCMG bgm = null, click = null;
        var sm = Build<SoundManager_QQCMG>("SoundManager", null, s => s.sounds_QQCMG = new[]
        {
            bgm = new Sound_QQCMG { name = "BGM", clip = Clip("bgm"), volume = 1, pitch = 1, loop = true },
            click = new Sound_QQCMG { name = "click", clip = Clip("click"), volume = 1, pitch = 1 },
        });
        // The looping BGM entry is expected to start as soon as the manager wakes.
        Assert.True(bgm.source.isPlaying);
        sm.play("click");
        Assert.True(click.source.isPlaying);
        sm.stop("click");
        Assert.False(click.source.isPlaying);
        PlayerPrefs.SetInt("squarebird_ismusic", 1);
        sm.ResetSetting();
        // Storing 1 under this key and calling ResetSetting stops the BGM, so here 1 means music
        // off.
        Assert.False(bgm.source.isPlaying);
    }

    [Fact]
    public void AdMutesTheAudibleSourcesAndRestoresOnlyThose()
    {
        AndroidAds(true);
        Boot("3");
        var muted = Add<AudioSource>("muted");
        // This source is already muted before the ad starts.
        muted.mute = true;
        var music = AudioManager.instance.musicSource;
        ADManager.Instance.OpenAd("dj_mfzs", r => { });
        Assert.True(music.mute);
        ADManager.Instance.VideoCallBack("dj_mfzs#true");
        Assert.False(music.mute);
        // The ad mutes the music, and the success callback unmutes it. The source that was muted
        // beforehand stays muted, so only sources the ad muted are restored.
        Assert.True(muted.mute);
    }

    // ---- typed level, ad readiness ----

    /// <summary>Boots the game and types each text in turn into the level jump field.</summary>
    InputFieldMgr TypeLevel(params string[] texts)
    {
        Boot("3");
        var field = UI<InputField>("input");
        var mgr = field.gameObject.AddComponent<InputFieldMgr>();
        Engine.Step();
        // Each assignment to the text raises the field's change event in turn.
        foreach (var text in texts) field.text = text;
        return mgr;
    }

    [Fact]
    public void TypedLevelNumberOpensTheLevelAfterIt()
    {
        // Typing 7 and then clearing the field still opens 8, so the manager keeps the last number
        // typed rather than reading the emptied field.
        TypeLevel("7", "").GoToNextLevel();
        Engine.Step();
        Assert.Equal(8, game.currentLevel);
    }

    [Fact]
    public void TypedLevelPastTheEndChangesNoProgress()
    {
        var mgr = TypeLevel("250");
        // 250 is past the level list, so the call throws.
        Assert.ThrowsAny<Exception>(() => mgr.GoToNextLevel());
        Engine.Step();
        // After the failure, the current level, the saved current_level and the last unlocked
        // level all stay at 1.
        Assert.Equal((1, 1, 1), (game.currentLevel, PlayerPrefs.GetInt("current_level"), game.lastUnlockedLevel));
    }

    [Fact]
    public void IsAdReadyShowsAnObjectOnlyWhileTheAdIsReady()
    {
        AndroidAds(false);
        Boot("3");
        var obj = Obj("adButton");
        IsAdReady.Instance.IsReady("video", obj);
        Assert.False(obj.activeSelf);
        AndroidJavaObject.SetAnswer("isAdReady", true);
        IsAdReady.Instance.IsReady("video", obj);
        // The object's visibility follows the ready answer at the time of each call.
        Assert.True(obj.activeSelf);
    }

    // ---- exit ----

    static void Back()
    {
        // One frame follows the key press so the back handler sees it.
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
    }

    [Fact]
    public void BackKeyShowsOneExitDialogAndItsButtonsLetItOpenAgain()
    {
        AndroidAds(true);
        Boot("3");
        Back();
        Back();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<ExitPanelUI>());
        // A second back press opens no second dialog, yet the exit ad is requested on both
        // presses.
        Assert.Equal(new[] { "exit_game", "exit_game" }, AndroidCalls("openAd"));
        foreach (var button in new[] { "No", "Close", "Yes" })
        {
            Pointer.Click(GameObject.Find(button));
            Engine.Step();
            // No, Close and Yes each close the dialog, and back then reopens it.
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<ExitPanelUI>());
            Back();
            Assert.Single(UnityEngine.Object.FindObjectsOfType<ExitPanelUI>());
        }
        // Across all three buttons, applicationExit is called just once.
        Assert.Single(AndroidCalls("applicationExit"));
    }

    [Fact]
    public void BackKeyShowsThePlatformsExitScreenWhereItHasOne()
    {
        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.SetAnswer("isSupportExit", true);
        Boot("3");
        Back();
        Assert.Single(AndroidCalls("openExitGame"));
        // When the platform reports its own exit screen, that screen is opened and no dialog is
        // built.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<ExitPanelUI>());
    }

    // ---- reminders ----

    static readonly DateTime Monday = new DateTime(2026, 12, 14, 10, 0, 0);

    [Fact]
    public void StartSchedulesTheWeeklyAndTheNextDayReminders()
    {
        NotificationController.clock = () => Monday;
        Boot("3");
        var weekly = NotificationManager.Scheduled.Single(n => n.Repeat);
        var nextDay = NotificationManager.Scheduled.Single(n => !n.Repeat);
        // From the fixed clock's 10:00, the weekly delay of 5 d 8 h 55 m lands at 18:55 five days
        // on and repeats every 7 days.
        Assert.Equal((TimeSpan.FromDays(5) + new TimeSpan(8, 55, 0), TimeSpan.FromDays(7)), (weekly.Delay, weekly.RepeatInterval));
        // The one-off reminder lands at 18:55 the next day and carries the remote-config text.
        Assert.Equal(TimeSpan.FromDays(1) + new TimeSpan(8, 55, 0), nextDay.Delay);
        Assert.Equal(RemoteConfigController.GetNotificationText(), nextDay.Message);
        NotificationController.SetNotification();
        // Calling SetNotification again still leaves two reminders, so rescheduling replaces them
        // rather than adding more.
        Assert.Equal(2, NotificationManager.Scheduled.Count);
    }

    [Fact]
    public void ThursdaysReminderSkipsFriday()
    {
        NotificationController.clock = () => Monday.AddDays(3);
        NotificationController.SetNotification();
        // Three days later the one-off reminder waits 2 d 8 h 55 m, passing over the next day.
        Assert.Equal(TimeSpan.FromDays(2) + new TimeSpan(8, 55, 0), NotificationManager.Scheduled.Single(n => !n.Repeat).Delay);
    }

    [Fact]
    public void OnSaturdayEveningTheWeeklyReminderIsSetForTheNextSaturday()
    {
        NotificationController.clock = () => Monday.AddDays(5).Date.AddHours(18).AddMinutes(57);
        NotificationController.SetNotification();
        // At 18:57, two minutes after that day's 18:55 slot, the weekly reminder waits 7 days
        // minus 2 minutes for the same slot a week later.
        Assert.Equal(TimeSpan.FromDays(7) - TimeSpan.FromMinutes(2), NotificationManager.Scheduled.Single(n => n.Repeat).Delay);
    }

    [Fact]
    public void NoRemindersWhenTheyAreOffOrTheGameIsCompleted()
    {
        Boot("3");
        SettingsPanel.IsNotificationsOn = false;
        // Turning reminders off clears the scheduled list, and turning them back on schedules both
        // again.
        Assert.Empty(NotificationManager.Scheduled);
        SettingsPanel.IsNotificationsOn = true;
        Assert.Equal(2, NotificationManager.Scheduled.Count);
        PlayerPrefs.SetInt("game_completed", 1);
        NotificationController.SetNotification();
        // Once the game is marked completed, rescheduling leaves nothing scheduled.
        Assert.Empty(NotificationManager.Scheduled);
    }
}
