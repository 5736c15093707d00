/*
 * On Start, replaces the text of the TextMeshProUGUI on this object according to itemType. Level
 * texts use keys built from a prefix and currentLevelLocal, such as hint_ plus that value. The
 * title uses currentLevel instead.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Purchasing;

public class LocalizeMe : MonoBehaviour
{
    public enum ItemType
    {
        title,
        question,
        hint,
        endText,
        customWithLevel,
        custom,
        shopLoading,
        fontOnly
    }

    public ItemType itemType = ItemType.custom;
    public string customKey = string.Empty;

    void Start()
    {
        TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();

        // title formats level_title with currentLevel, while customWithLevel formats customKey
        // with currentLevelLocal.
        if (itemType == ItemType.title)
            Strings.SetText(text, string.Format(Strings.cur["level_title"], GameManager.instance.currentLevel));
        else if (itemType == ItemType.question)
            Strings.SetText(text, Strings.cur["question_" + GameManager.instance.currentLevelLocal]);
        else if (itemType == ItemType.hint)
            Strings.SetText(text, Strings.cur["hint_" + GameManager.instance.currentLevelLocal]);
        else if (itemType == ItemType.endText)
            Strings.SetText(text, Strings.cur["endText_" + GameManager.instance.currentLevelLocal]);
        else if (itemType == ItemType.customWithLevel)
            Strings.SetText(text, string.Format(Strings.cur[customKey], GameManager.instance.currentLevelLocal));
        else if (itemType == ItemType.custom)
            Strings.SetText(text, Strings.cur[customKey]);
        else if (itemType == ItemType.shopLoading)
        {
            // Keeps existing shop text unless IAP setup is unfinished or the text still reads
            // Loading....
            if (CodelessIAPStoreListener.initializationComplete == false || text.text=="Loading...")
                Strings.SetText(text, Strings.cur["shop_loading"]);
        }else if (itemType == ItemType.fontOnly)
            Strings.SetText(text, text.text);
    }

}
