// Plain stand-in of the Unity engine written for this project: Resources (textures from the Resources folder beside the build) and JsonUtility.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // A file under Resources/ whose path without extension is `path` gives a Texture2D named after it (size from a PNG header, pixels not read).
        static Object Load(string path, Type type)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(dir) || !type.IsAssignableFrom(typeof(Texture2D))) return null;
            foreach (var f in Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories))
                if (Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/') == path)
                {
                    var b = File.ReadAllBytes(f);
                    bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                    return new Texture2D(png ? BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(16)) : 1, png ? BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(20)) : 1) { name = Path.GetFileNameWithoutExtension(f) };
                }
            return null;
        }
    }

    // Over the fields the engine serialises (public and [SerializeField]), of a MonoBehaviour too; enums as numbers, engine objects as {"instanceID": n}.
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false) =>
            obj == null ? "" : Fields(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });

        static JsonNode Write(object v)
        {
            if (v == null) return null;
            if (v is Enum) return JsonValue.Create(Convert.ToInt64(v));
            if (v is string || v.GetType().IsPrimitive) return JsonSerializer.SerializeToNode(v, v.GetType());
            if (v is Object o) return new JsonObject { ["instanceID"] = o.GetInstanceID() };
            if (v is IList l) { var a = new JsonArray(); foreach (var e in l) a.Add(Write(e)); return a; }
            return Fields(v);
        }

        static JsonObject Fields(object v)
        {
            var j = new JsonObject();
            foreach (var f in Object.Serialized(v.GetType())) j[f.Name] = Write(f.GetValue(v));
            return j;
        }
    }
}
