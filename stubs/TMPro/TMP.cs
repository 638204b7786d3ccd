// Stand-in for TextMeshPro (TMPro): TMP_Text with its world (TextMeshPro) and UI (TextMeshProUGUI) kinds; text as plain state.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
