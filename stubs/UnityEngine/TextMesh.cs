// Stand-in for UnityEngine's TextMesh and the old GUIText (their text only) and Gizmos (drawing in
// the editor's scene view: nothing to do here).
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public sealed class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
