// Stand-in of Unity UI (UnityEngine.UI) and TextMeshPro (TMPro): components that keep their values.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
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
