/*
 * Publishes the canvas and rect transform of the object that last woke as static properties;
 * Width, Height and Size read its current rect.
 */
using UnityEngine;

namespace Objects {
    public class MainCanvas : MonoBehaviour {
        public static Canvas Canvas { get; private set; }
        public static RectTransform Rectangle { get; private set; }

        public static float Width => Rectangle.rect.width;
        public static float Height => Rectangle.rect.height;
        
        public static Vector2 Size => Rectangle.rect.size;
        
        private void Awake() {
            Canvas = GetComponent<Canvas>();
            Rectangle = GetComponent<RectTransform>();
        }
        
        private void OnDestroy() {
            // Clears the statics only if they still point at this object, so a canvas that woke
            // later is not wiped out.
            if (Canvas == GetComponent<Canvas>()) {
                Canvas = null;
                Rectangle = null;
            }
        }
    }
}
