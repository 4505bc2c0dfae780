// Plain stand-in of Unity's UnityEngine.Rendering written for this project (only so the `using` line compiles); not the real package.
namespace UnityEngine.Rendering
{
    public class Volume : MonoBehaviour { }
}
