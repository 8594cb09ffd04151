using System.IO;
using Newtonsoft.Json;

namespace TcPluginManager.Services
{
    /// <summary>Reads and writes the JSON files in the data folder.</summary>
    static class JsonFile
    {
        /// <summary>The file's object; a new one when the file is missing or unreadable.</summary>
        public static T Load<T>(string name) where T : new()
        {
            try
            {
                var path = Path.Combine(AppPaths.DataDir, name);
                if (File.Exists(path))
                    return JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) ?? new T();
            }
            catch { }
            return new T();
        }

        public static void Save(string name, object value)
        {
            Directory.CreateDirectory(AppPaths.DataDir);
            File.WriteAllText(Path.Combine(AppPaths.DataDir, name), JsonConvert.SerializeObject(value, Formatting.Indented));
        }
    }
}
