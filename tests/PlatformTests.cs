using System.Collections.Generic;
using System.Linq;
using Obdatec;
using Obdatec.Extend;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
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
        Assert.Equal(new[] { "startLevel", "tjCustomEventMap", "openMoreGame", "openPrivacyPolicy", "applicationExit" }, AndroidCalls());
        Assert.Equal(new object[] { "Level_5" }, AndroidJavaObject.Calls[0].args);
        Assert.Equal(new object[] { "shop", "{\"item\":\"hint\"}" }, AndroidJavaObject.Calls[1].args);
    }

    [Fact]
    public void OffAndroidTheManagersRunWithoutThePlatform()
    {
        InitAll();
        GameTJ.Level_Enter(5, false);
        Assert.False(PayManager.Instance.IsSupportExit());
        Assert.Equal(-1, XyxManager.Instance.GetEnablePushIndex("adlist"));
        Assert.Empty(AndroidJavaObject.Calls);
    }

    [Fact]
    public void GetAppkeyAnswersThePlatformsKey()
    {
        AndroidJavaObject.SetAnswer("getAppkey", "key-42");
        CoreManager.Instance.init();
        Assert.Equal("key-42", CoreManager.Instance.GetAppkey());
    }

    [Fact]
    public void SignatureCheckFailsWhenThePlatformReportsNoSignature()
    {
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
}
