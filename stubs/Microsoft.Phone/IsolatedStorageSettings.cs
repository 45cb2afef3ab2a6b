// Stand-in for the phone's application settings: string values kept in a JSON file, so they last
// across launches.
using System.Collections.Generic;
using System.Text.Json;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private readonly string file;
        private readonly Dictionary<string, string> values;

        internal IsolatedStorageSettings(string file)
        {
            this.file = file;
            values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }

        public static IsolatedStorageSettings ApplicationSettings { get; internal set; }

        public bool Contains(string key) => values.ContainsKey(key);

        public object this[string key]
        {
            get => values[key];
            set { values[key] = value.ToString(); File.WriteAllText(file, JsonSerializer.Serialize(values)); }
        }
    }
}
