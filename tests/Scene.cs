using System.Reflection;
using UnityEngine;

// What every test does as the engine's host: press a key for a frame, set an inspector-only field.
public static class Scene
{
    public static void Press(KeyCode key) { Input.SetKey(key, true); EngineHost.Frame(); Input.SetKey(key, false); EngineHost.Frame(); }
    public static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
}
