// Plain stand-in of Unity's UnityEngine.EventSystems written for this project (only so the `using` line compiles); not the real package.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
