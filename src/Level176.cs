/*
 * Defines serializable dictionaries from Strings.Language to a string or a string list, and a
 * phone keypad level. Pressing the phone disables it and opens the big keypad. Each key press adds
 * a character to str and calls Check. A string found in correctAnswerAll stops the party, makes
 * the girl happy and wins after 1.5 seconds. A string that does not match is cleared once it
 * reaches three characters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RotaryHeart.Lib.SerializableDictionary;
using System.Linq;

[System.Serializable]
public class Language_String_Dict : SerializableDictionaryBase<Strings.Language, string> { }
[System.Serializable]
public class ListOfStr
{
    public string[] list;
}
[System.Serializable]
public class Language_StringList_Dict : SerializableDictionaryBase<Strings.Language, ListOfStr> { }

public class Level176 : MonoBehaviour
{
    public List<string> correctAnswerAll;
    public Language_StringList_Dict correctAnswer = new Language_StringList_Dict();

    public AudioClip openPhoneSound;

    public AudioClip[] phoneButtonClickSound;

    public AudioSource partySound;
    public AudioClip dialSound;
    public GameObject noiese;

    public Image girl;
    public Sprite girlHappy;

    public ButtonExtended phone;

    public GameObject phoneBig;

    public ButtonExtended[] btns;

    /// <summary>
    /// Characters typed so far; it is checked after every key press and reset on a wrong
    /// three-character entry.
    /// </summary>
    private string str = "";

    // Start is called before the first frame update
    void Start()
    {
        phone.onPress.AddListener(() =>
        {
            phone.interactable = false;
            AudioManager.instance.Play(openPhoneSound);
            phoneBig.SetActive(true);
        });
        for (int a = 0; a < btns.Length; a++)
        {
            int curInd = a;
            btns[a].onPress.AddListener(() =>
            {
                // Integer Random.Range excludes its upper bound, so this picks any one of the
                // click clips.
                AudioManager.instance.Play(phoneButtonClickSound[Random.Range(0, phoneButtonClickSound.Length)]);
                string t = curInd.ToString();
                // Key indices 0 to 9 type their own digit, and indices 10 and 11 type "*" and "#".
                if (curInd == 10) { t = "*"; }
                if (curInd == 11) { t = "#"; }
                str += t;
                Check();
            });
        }
    }

    private void Check()
    {
        // The match is checked before the length, so a correct three-character entry wins instead
        // of being cleared.
        if (correctAnswerAll.Contains(str))
        {
            AudioManager.instance.Play(dialSound);
            partySound.Stop();
            noiese.SetActive(false);
            phoneBig.SetActive(false);
            girl.sprite = girlHappy;
            this.WaitAndDo(1.5f, () => Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed());
        }
        else if (str.Length == 3)
        {
            this.WaitAndDo(0.2f, () => Instantiate(GameManager.instance.wrongPrefab, transform));
            // Cleared at once, while the wrong prefab appears 0.2 seconds later, so the next key
            // starts a fresh entry.
            str = "";
        }
    }
}
