/*
 * At Start, fills the sibling GUIText with the raw text and its ArabicFixer.Fix result, using the
 * two flags, so both can be compared on screen.
 */
using ArabicSupport;
using UnityEngine;

public class SetArabicTextExample : MonoBehaviour {

	[TextArea]
	public string text;

	public bool ShowTashkeel;
	public bool UseHinduNumbers;

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<GUIText>().text = "This sentence (wrong display):\n" + text +
            "\n\nWill appear correctly as:\n" +
            ArabicFixer.Fix(text, ShowTashkeel, UseHinduNumbers);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
