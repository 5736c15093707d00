using ArabicSupport;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Arabic text: letters joined into their presentation forms, lines in visual order.</summary>
public class ArabicTests : LevelTest
{
    // بيت: beh initial, yeh medial, teh final, shown right to left.
    const string Bayt = "\uFE96\uFEF4\uFE91";

    [Fact]
    public void AWordTakesItsJoinedFormsInVisualOrder()
    {
        Assert.Equal(Bayt, ArabicFixer.Fix("بيت"));
        // سلام: seen initial, lam and alef as one final ligature, meem alone after the alef.
        Assert.Equal("\uFEE1\uFEFC\uFEB3", ArabicFixer.Fix("سلام"));
    }

    [Fact]
    public void TashkeelIsKeptOnItsLetterOrDropped()
    {
        // The fatha stays after the beh it sits on.
        Assert.Equal("\uFE96\uFEF4\uFE91\u064E", ArabicFixer.Fix("بَيت", true, false));
        Assert.Equal(Bayt, ArabicFixer.Fix("بَيت", false, false));
    }

    [Fact]
    public void DigitsAreTurnedOrKeptAndStayReadable()
    {
        // رقم 12: the number stands left of the word, its digits in reading order.
        const string Raqm = " \uFEE2\uFED7\uFEAD";
        Assert.Equal("\u0661\u0662" + Raqm, ArabicFixer.Fix("رقم 12", false, true));
        Assert.Equal("12" + Raqm, ArabicFixer.Fix("رقم 12", false, false));
    }

    [Fact]
    public void LatinInAnArabicLineKeepsItsOrder()
    {
        // مرحبا Unity: the Latin word stands left of the Arabic one and reads left to right.
        Assert.Equal("Unity \uFE8E\uFE92\uFEA3\uFEAE\uFEE3", ArabicFixer.Fix("مرحبا Unity"));
        Assert.Equal("Hello, Unity", ArabicFixer.Fix("Hello, Unity"));
    }

    [Fact]
    public void ArabicSupportTesterFixesEveryExpectedTextInTheScene()
    {
        var word = Add<ExpectedFixedText>("word");
        word.Unfixed = "بيت";
        var number = Add<ExpectedFixedText>("number");
        number.Unfixed = "رقم 12";
        Add<ArabicSupportTester>("tester");
        Engine.Step();
        Assert.Equal(Bayt, word.Fixed);
        Assert.Equal("\u0661\u0662 \uFEE2\uFED7\uFEAD", number.Fixed);
    }

    [Fact]
    public void TheSampleComponentsReplaceTheirSiblingTexts()
    {
        var mesh = Add<TextMesh>("sign");
        mesh.text = "بَيت 7";
        mesh.gameObject.AddComponent<FixArabic3DText>();
        var label = Add<GUIText>("label");
        label.gameObject.AddComponent<SetArabicText>().text = "بَيت";
        Engine.Step();
        Assert.Equal("\u0667 \uFE96\uFEF4\uFE91\u064E", mesh.text);
        Assert.Equal(Bayt, label.text);
    }

    [Fact]
    public void StringsShowArabicTextFixed()
    {
        try
        {
            Strings.curLang = Strings.Language.AR;
            var field = UI<TextMeshProUGUI>("title");
            Strings.SetText(field, string.Format(Strings.cur["level_title"], 3));
            // المستوى 3
            Assert.Equal("3 \uFEEF\uFEEE\uFE98\uFEB4\uFEE4\uFEDF\uFE8D", field.text);
        }
        finally
        {
            Strings.curLang = Strings.Language.EN;
        }
    }
}
