/*
 * Loads and saves one typed settings object as JSON in a single file, with `ConfigDir` taken from
 * the file's path. `LoadConfig` falls back to deserializing the default JSON text when the folder
 * or file is absent. `SaveConfig` creates the folder if needed and overwrites the whole file.
 */
using System.IO;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Infra
{
    public abstract class PersistConfig
    {
        protected string ConfigFile;
        protected string ConfigDir;
        private string DefaultContents;

        protected PersistConfig(string configFile, string defaultConfigContents)
        {
            ConfigFile = configFile;
            ConfigDir = Path.GetDirectoryName(ConfigFile);
            DefaultContents = defaultConfigContents;
        }

        protected T LoadConfig<T>()
        {
            // A missing file is never created here: the defaults are parsed fresh on each call
            // until `SaveConfig` has written the file once.
            if (!Directory.Exists(ConfigDir) || !File.Exists(ConfigFile))
                return JsonConvert.DeserializeObject<T>(DefaultContents);

            using (var reader = new StreamReader(ConfigFile))
            using (var json = new JsonTextReader(reader))
            {
                var serializer = JsonSerializer.Create();
                return serializer.Deserialize<T>(json);
            }
        }

        protected void SaveConfig<T>(T configData)
        {
            if (!Directory.Exists(ConfigDir))
                Directory.CreateDirectory(ConfigDir);

            // `FileMode.Create` truncates any existing file, and `UTF8Encoding(false)` writes
            // UTF-8 without a byte-order mark.
            using (var writer = new StreamWriter(File.Open(ConfigFile, FileMode.Create), new System.Text.UTF8Encoding(false)))
            {
                var serializer = JsonSerializer.Create();
                serializer.Serialize(writer, configData);
            }
        }
    }
}
