/*
 * At Start, shows fixed text in the sibling GUIText and logs a sample.
 */
using ArabicSupport;
using UnityEngine;

public class SetArabicText : MonoBehaviour {

	[TextArea]
	public string text;

	/// <summary>
	/// Affects only the logged sample, not the displayed text.
	/// </summary>
	public bool ShowTashkeel;
	public bool UseHinduNumbers = true;

	void Start () {

		gameObject.GetComponent<GUIText>().text = ArabicFixer.Fix(text);
		Debug.Log (ArabicFixer.Fix("نص عربي على يونيتي، أهلا وسهلا", ShowTashkeel, UseHinduNumbers));

	}

	
}
