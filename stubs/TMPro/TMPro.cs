// Plain stand-in of TextMesh Pro (TMPro) written for this project; not the real package.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
