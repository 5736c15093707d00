/*
 * Holds unfixed input, the two flags and an expected string; Fix stores ArabicFixer's output in
 * Fixed.
 */
using ArabicSupport;
using UnityEngine;

public class ExpectedFixedText : MonoBehaviour {

    [TextArea]
    public string Unfixed;
    /// <summary>
    /// Null until Fix runs.
    /// </summary>
    public string Fixed { get; private set; }

    public bool ShowTashkeel;
    public bool UseHinduNumbers = true;
    [TextArea]
    public string Expected;

    public void Fix()
    {
        Fixed = ArabicFixer.Fix(Unfixed, ShowTashkeel, UseHinduNumbers);
    }

}
