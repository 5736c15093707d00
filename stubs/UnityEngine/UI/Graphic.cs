// Stand-in for UnityEngine.UI's Graphic and Image.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic { }
}
