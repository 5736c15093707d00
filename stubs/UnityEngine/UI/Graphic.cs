// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Image and RawImage: state only
// (colour, sprite, uv rect, whether raycasts hit it); nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        /// <summary>Whether the pointer hits this Graphic (see EventSystems.Pointer).</summary>
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }

        /// <summary>Sizes the rect to the sprite's pixel size (sprite and canvas at the same pixels per
        /// unit), anchors collapsed to anchorMin.</summary>
        public void SetNativeSize()
        {
            if (m_Sprite == null) return;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = m_Sprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Rect uvRect { get => m_UVRect; set => m_UVRect = value; }
    }
}
