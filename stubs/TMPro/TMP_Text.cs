// Stand-in for TextMeshPro's TMP_Text, TextMeshProUGUI and TextAlignmentOptions: the text and how
// it is to be shown (colour, size, alignment) are kept; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight, Midline, CenterGeoAligned }

    public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        [SerializeField] string m_text = "";
        [SerializeField] float m_fontSize = 36f;
        [SerializeField] TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;

        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public float fontSize { get => m_fontSize; set => m_fontSize = value; }
        public TextAlignmentOptions alignment { get => m_textAlignment; set => m_textAlignment = value; }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
