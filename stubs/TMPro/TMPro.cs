// Plain stand-in of TextMesh Pro (TMPro) written for this project; not the real package.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}
