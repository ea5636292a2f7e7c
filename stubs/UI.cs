// Stand-in of Unity UI (UnityEngine.UI) and TextMeshPro (TMPro): components that keep their values.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        private float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = System.Math.Clamp(value, 0f, 1f);
        }
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
