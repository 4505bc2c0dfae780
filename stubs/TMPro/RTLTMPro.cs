// Plain stand-in of RTL TextMesh Pro (RTLTMPro) written for this project; not the real package.
namespace RTLTMPro
{
    public class RTLTextMeshPro : TMPro.TextMeshProUGUI { }
}
