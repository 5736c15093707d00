/*
 * At Start, finds every active ExpectedFixedText in the scene and has each compute its Fixed
 * string.
 */
using UnityEngine;

public class ArabicSupportTester : MonoBehaviour {

    public ExpectedFixedText[] ExpectedTexts;

	// Use this for initialization
	void Start () {
        ExpectedTexts = FindObjectsOfType(typeof(ExpectedFixedText)) as ExpectedFixedText[];
        foreach (var expected in ExpectedTexts)
        {
            expected.Fix();
        }
    }
}
