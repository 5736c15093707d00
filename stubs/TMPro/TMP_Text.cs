// Stand-in for TextMeshPro's TMP_Text and TextMeshProUGUI.
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
}
