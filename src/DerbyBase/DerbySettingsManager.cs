/*
 * Reads update settings by key from SettingsManager and works out whether an update is available.
 */
using System;
using AlvoLor.Core.Settings;
using UnityEngine;

namespace DerbyBase
{
    public static class DerbySettingsManager
    {
        public static bool IsUpdateAvailable
        {
            get
            {
                Version latest;
                // Application.version must parse as a System.Version or Version.Parse throws. For
                // example, update version 1.4.0 against app version 1.3.2 counts as an update,
                // while an update_version that cannot be parsed gives false.
                return Version.TryParse(UpdateVersion, out latest) && latest > Version.Parse(Application.version);
            }
        }

        public static bool IsUpdateMandatory
        {
            // Only the exact string 1 counts as mandatory.
            get { return GetSetting("update_mandatory") == "1"; }
        }

        public static string UpdateVersion
        {
            get { return GetSetting("update_version"); }
        }

        public static string UpdateDescription
        {
            get { return GetSetting("update_description"); }
        }

        public static string UpdateUrl
        {
            get { return GetSetting("update_url"); }
        }

        private static string GetSetting(string key)
        {
            string value;
            SettingsManager.Settings.TryGetSetting(key, out value);
            return value;
        }
    }
}
