/*
 * Tests the platform managers against AndroidJavaObject, which records every method name and its
 * arguments in Calls and returns answers preset with SetAnswer. Each test sets
 * Application.platform to Android or the Windows editor to pick a path, then calls init on the
 * singletons. The recorded calls, the returned values or the callback results are then compared.
 * Answers must be set before init because the managers may query them during initialisation.
 */
using System.Collections.Generic;
using System.Linq;
using Obdatec;
using Obdatec.Extend;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
    /// <summary>
    /// Method names of every recorded call, in order.
    /// </summary>
    static string[] AndroidCalls() => AndroidJavaObject.Calls.Select(c => c.method).ToArray();

    static void InitAll()
    {
        CoreManager.Instance.init();
        PayManager.Instance.init();
        TjManager.Instance.init();
        ToolManager.Instance.init();
        XyxManager.Instance.init();
    }

    [Fact]
    public void OnAndroidEachManagerReachesTheAndroidSideUnderItsMethodName()
    {
        Application.platform = RuntimePlatform.Android;
        InitAll();
        var buttons = new GameObject("buttons").AddComponent<BtnManager>();
        GameTJ.Level_Enter(5, false);
        GameTJ.CustomEvent("shop", new Dictionary<string, string> { { "item", "hint" } });
        buttons.OnClickGengDuoJingCai();
        buttons.BtnPrivacy();
        ToolManager.Instance.ApplicationExit();
        // The five actions must reach the platform in the order they ran. Level_Enter(5, ...)
        // arrives as startLevel with "Level_5", and the event dictionary arrives as the JSON
        // string {"item":"hint"}.
        Assert.Equal(new[] { "startLevel", "tjCustomEventMap", "openMoreGame", "openPrivacyPolicy", "applicationExit" }, AndroidCalls());
        Assert.Equal(new object[] { "Level_5" }, AndroidJavaObject.Calls[0].args);
        Assert.Equal(new object[] { "shop", "{\"item\":\"hint\"}" }, AndroidJavaObject.Calls[1].args);
    }

    [Fact]
    public void OffAndroidTheManagersRunWithoutThePlatform()
    {
        // The platform is left unset here. Exit support then answers false and the promotion pool
        // answers -1 with nothing recorded.
        InitAll();
        GameTJ.Level_Enter(5, false);
        Assert.False(PayManager.Instance.IsSupportExit());
        Assert.Equal(-1, XyxManager.Instance.GetEnablePushIndex("adlist"));
        Assert.Empty(AndroidJavaObject.Calls);
    }

    [Fact]
    public void GetAppkeyAnswersThePlatformsKey()
    {
        // The answer is set before init so the key is available when GetAppkey runs.
        AndroidJavaObject.SetAnswer("getAppkey", "key-42");
        CoreManager.Instance.init();
        Assert.Equal("key-42", CoreManager.Instance.GetAppkey());
    }

    [Fact]
    public void SignatureCheckFailsWhenThePlatformReportsNoSignature()
    {
        // With no getSignature answer set, only the failure callback runs, once, within two steps,
        // while the query itself is still recorded.
        CoreManager.Instance.init();
        int passed = 0, failed = 0;
        CoreManager.Instance.CheckSignature(() => passed++, () => failed++);
        Engine.Step(2);
        Assert.Equal((0, 1), (passed, failed));
        Assert.Contains("getSignature", AndroidCalls());
    }

    [Fact]
    public void PromotionPoolHandsOutFreeIndicesAndTakesThemBack()
    {
        Application.platform = RuntimePlatform.Android;
        // A pool of two: indices 0 and 1 are handed out, then -1 once it is empty. Returning 0
        // twice frees only one slot, so the next requests get 0 once and then -1.
        AndroidJavaObject.SetAnswer("getPushCount", 2);
        XyxManager.Instance.init();
        var xyx = XyxManager.Instance;
        Assert.Equal(0, xyx.GetEnablePushIndex("adlist"));
        Assert.Equal(1, xyx.GetEnablePushIndex("adlist"));
        Assert.Equal(-1, xyx.GetEnablePushIndex("adlist"));
        xyx.PushToEnablePushData(0, "adlist");
        xyx.PushToEnablePushData(0, "adlist");
        Assert.Equal(0, xyx.GetEnablePushIndex("adlist"));
        Assert.Equal(-1, xyx.GetEnablePushIndex("adlist"));
    }

    /// <summary>
    /// Sets Android and the isAdReady answer before init, then returns the shared instance.
    /// </summary>
    static ADManager AndroidAds(bool ready)
    {
        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.SetAnswer("isAdReady", ready);
        ADManager.Instance.init();
        return ADManager.Instance;
    }

    [Fact]
    public void AdResultReachesEveryWaitingCallbackOnceAndRestoresTheMutedSound()
    {
        var music = new GameObject("music").AddComponent<AudioSource>();
        var ads = AndroidAds(true);
        var got = new List<string>();
        // Opening an ad mutes the scene's AudioSource; a result string of the form name#true or
        // name#false unmutes it. Callbacks a and b both wait and both get the first result, False.
        // The later "video#true" reaches no one, since each callback runs at most once.
        ads.OpenAd("video", r => got.Add("first " + r));
        Assert.True(music.mute);
        ads.VideoCallBack("video#true");
        Assert.False(music.mute);
        ads.OpenAd("video", r => got.Add("a " + r));
        ads.OpenAd("video", r => got.Add("b " + r));
        ads.VideoCallBack("video#false");
        ads.VideoCallBack("video#true");
        Assert.Equal(new[] { "first True", "a False", "b False" }, got);
    }

    [Fact]
    public void MalformedAdResultThrowsBeforeAnyCallback()
    {
        var ads = AndroidAds(true);
        int calls = 0;
        ads.OpenAd("video", r => calls++);
        // A result without "#" or with a non-boolean value throws, and no waiting callback runs.
        Assert.ThrowsAny<System.Exception>(() => ads.VideoCallBack("video"));
        Assert.ThrowsAny<System.Exception>(() => ads.VideoCallBack("video#yes"));
        Assert.Equal(0, calls);
    }

    [Fact]
    public void AdThatIsNotReadyCallsNothing()
    {
        var music = new GameObject("music").AddComponent<AudioSource>();
        // When the ad is not ready, the sound stays on, openAd is never sent and the callback must
        // not run.
        var ads = AndroidAds(false);
        ads.OpenAd("video", r => Assert.Fail("called"));
        Assert.False(music.mute);
        Assert.DoesNotContain("openAd", AndroidCalls());
    }

    [Fact]
    public void OffAndroidTheAdAnswersAtOnce()
    {
        ADManager.Instance.init();
        bool? result = null;
        // Off Android the callback runs synchronously with true, before OpenAd returns.
        ADManager.Instance.OpenAd("video", r => result = r);
        Assert.True(result);
    }

    [Fact]
    public void InTheWindowsEditorAnAdWaitsForItsResultAndABannerNeedsNoCallback()
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        ADManager.Instance.init();
        bool? result = null;
        // The banner is opened with no callback, while the video's callback waits until
        // VideoCallBack delivers the result.
        ADManager.Instance.OpenAd("banner");
        ADManager.Instance.OpenAd("video", r => result = r);
        Assert.Null(result);
        ADManager.Instance.VideoCallBack("video#true");
        Assert.True(result);
    }

    [Fact]
    public void NativeAdRectangleOnACentredCanvasIsSentInScreenPixelsFromTheTopLeft()
    {
        // The screen is 540 by 960 and the canvas 1080 by 1920, a factor of 0.5. The slot is 800
        // by 450, centred 300 above the middle, so its left edge is 540 - 400 = 140 and its top
        // 960 - 300 - 225 = 435. Halved, that gives 70 and 217.5, expected as 217, and a size of
        // 400 by 225.
        Screen.SetResolution(540, 960, true);
        var ads = AndroidAds(true);
        var canvas = new GameObject("Canvas", typeof(RectTransform)).AddComponent<Canvas>();
        var canvasRect = canvas.GetComponent<RectTransform>();
        canvasRect.sizeDelta = new Vector2(1080, 1920);
        var slot = new GameObject("slot", typeof(RectTransform)).GetComponent<RectTransform>();
        slot.SetParent(canvasRect);
        slot.sizeDelta = new Vector2(800, 450);
        slot.anchoredPosition = new Vector2(0, 300);
        ads.OpenNativeAd(slot);
        var call = AndroidJavaObject.Calls.Last(c => c.method == "openYsAd");
        // The window rectangle x 140, y 435, 800 by 450, at half the canvas's size.
        Assert.Equal(new object[] { "yuans", 400, 225, 70, 217 }, call.args);
    }

    /// <summary>A promotion slot that starts as the scene loads.</summary>
    static PushItem PushSlot()
    {
        // The object stays inactive until bindObj and mediaPlayer are set, so whatever runs on
        // SetActive(true) can already see both.
        var go = new GameObject("slot");
        go.SetActive(false);
        var item = go.AddComponent<PushItem>();
        item.bindObj = new GameObject("icon");
        item.mediaPlayer = go.AddComponent<RenderHeads.Media.AVProVideo.MediaPlayer>();
        go.SetActive(true);
        return item;
    }

    [Fact]
    public void PushItemDownloadsAMissingPromotionThenShowsItFromTheCache()
    {
        // A temporary file with a unique name holds the icon bytes; its file URI is the
        // getPushIcon answer.
        string source = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "promo-" + System.Guid.NewGuid() + ".png");
        System.IO.File.WriteAllBytes(source, new byte[] { 1, 2, 3 });
        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.SetAnswer("getPushCount", 1);
        AndroidJavaObject.SetAnswer("getPushIcon", new System.Uri(source).AbsoluteUri);
        AndroidJavaObject.SetAnswer("getPushShowUrl", "show-url");
        XyxManager.Instance.init();
        var item = PushSlot();
        Engine.Step(2);
        // One exposure after the first two steps, before any click.
        Assert.Equal(1, AndroidCalls().Count(m => m == "exposure"));
        System.IO.File.Delete(source); // from now on only the cached copy can be shown
        item.OnClick();
        Engine.Step(2);
        // After the click the recorded order is exposure, handleClick, exposure, with the second
        // exposure served from the cache.
        Assert.Equal(new[] { "exposure", "handleClick", "exposure" }, AndroidCalls().Where(m => m == "exposure" || m == "handleClick"));
    }

    [Fact]
    public void PushItemClickedAgainBeforeItsDownloadEndsCachesAndReportsEachAdAsItsOwn()
    {
        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.SetAnswer("getPushCount", 2);
        XyxManager.Instance.init();
        var ads = new[] { XyxManager.Instance.GetPushData(0, "adlist"), XyxManager.Instance.GetPushData(1, "adlist") };
        for (int i = 0; i < 2; i++)
        {
            // Each ad gets its own temporary icon file holding its index as a single byte and its
            // own show URL, "show-0" or "show-1".
            string source = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "promo-" + System.Guid.NewGuid() + ".png");
            System.IO.File.WriteAllBytes(source, new[] { (byte)i });
            ads[i].icon = new System.Uri(source).AbsoluteUri;
            ads[i].adShowUrl = "show-" + i;
        }
        var item = PushSlot();
        Engine.Step(2);
        item.OnClick(); // a double click: ad 1 starts to download, then ad 0 is read from the cache
        item.OnClick();
        Engine.Step(2);
        // Exposures must name each ad's own URL in turn: 0, then 1, then 0 again.
        Assert.Equal(new[] { "show-0", "show-1", "show-0" }, AndroidJavaObject.Calls.Where(c => c.method == "exposure").Select(c => (string)c.args[0]));
        // The cache file is named imageCachePath plus the hash of the icon URL plus ".png", and
        // for ad 0 it must hold ad 0's own byte rather than ad 1's.
        Assert.Equal(new byte[] { 0 }, System.IO.File.ReadAllBytes(item.imageCachePath + ads[0].icon.GetHashCode() + ".png"));
    }
}
