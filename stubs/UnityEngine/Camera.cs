// Stand-in for UnityEngine.Camera: Camera.main and the screen / world / viewport mappings. The
// stand-in camera maps screen pixels to world units one to one (z kept); the viewport is the
// screen divided by Screen.width and Screen.height.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera", else null.</summary>
        public static Camera main
            => Engine.components.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Vector3 ScreenToViewportPoint(Vector3 position)
            => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }
}
