/*
 * Replaces the sibling TextMesh's text with its ArabicFixer.Fix result once, at Start.
 */
using ArabicSupport;
using UnityEngine;

public class FixArabic3DText : MonoBehaviour {
	
	public bool showTashkeel = true;
	public bool useHinduNumbers = true;
	
	void Start () {
		string text = ArabicFixer.Fix(
			gameObject.GetComponent<TextMesh>().text,
			showTashkeel,            //showTashkeel when true show tashkeel/harakat chars , when false hide it
			useHinduNumbers
			);
		// Later edits to the TextMesh text are not fixed again.
		gameObject.GetComponent<TextMesh>().text = text;
		Debug.Log (text);
	}
}
