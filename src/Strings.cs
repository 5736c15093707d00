using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

/// <summary>
/// The game's texts in the current language, read from StreamingAssets/strings.txt (language, key
/// and text, tab separated). A key with no text in the current language falls back to English, and
/// a key with no text at all reads as the key itself.
/// </summary>
public static class Strings
{
    public enum Language { EN, TR, ES, PT, DE, FR, IT, RU, CNS, VN, CNT, KR, PL, JP, TH, HI, IN, MS, AR }

    public static Language curLang = Language.EN;

    public class Table
    {
        public string this[string key]
        {
            get
            {
                string text;
                if (texts.TryGetValue(curLang + "\t" + key, out text) || texts.TryGetValue(Language.EN + "\t" + key, out text))
                    return text;
                return key;
            }
        }
    }

    public static readonly Table cur = new Table();

    static Dictionary<string, string> _texts;

    static Dictionary<string, string> texts
    {
        get
        {
            if (_texts == null)
            {
                _texts = new Dictionary<string, string>();
                foreach (var line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "strings.txt")))
                {
                    var parts = line.Split('\t');
                    if (parts.Length == 3)
                        _texts[parts[0] + "\t" + parts[1]] = parts[2];
                }
            }
            return _texts;
        }
    }

    /// <summary>
    /// Shows the text in the field, joined and ordered for display when the language is Arabic.
    /// </summary>
    public static void SetText(TMP_Text field, string text)
    {
        field.text = curLang == Language.AR ? ArabicSupport.ArabicFixer.Fix(text) : text;
    }
}
