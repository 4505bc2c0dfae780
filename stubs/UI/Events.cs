// Plain stand-in of Unity's UnityEngine.Events written for this project (only so the `using` line compiles); not the real package.
namespace UnityEngine.Events
{
    public class UnityEvent { }
}
