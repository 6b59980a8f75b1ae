// Stands in for UnityEngine.Resources: Load(path, type) reads Resources/<path>.json beside the
// program into a new object of that type (public fields included).
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        // null when there is no such file, as Unity gives for a missing asset.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            Object asset = JsonSerializer.Deserialize(File.ReadAllText(file), systemTypeInstance, _options) as Object;
            if (asset)
            {
                asset.name = Path.GetFileName(path);
            }
            return asset;
        }
    }
}
