/*
 * Parses key=value lines into a lookup, trimming both key and value.
 */
using System.Collections.Generic;

namespace AlvoLor.Core.Settings
{
    public class SettingsContainer
    {
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();

        public SettingsContainer(string[] lines)
        {
            foreach (string line in lines)
            {
                int split = line.IndexOf('=');
                // Lines without '=' or starting with it are skipped, so no empty key is stored; a
                // repeated key keeps its last value. Example: " volume = 0.5 " stores volume as
                // 0.5.
                if (split > 0)
                {
                    settings[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
        }

        public bool TryGetSetting(string key, out string value)
        {
            return settings.TryGetValue(key, out value);
        }
    }
}
