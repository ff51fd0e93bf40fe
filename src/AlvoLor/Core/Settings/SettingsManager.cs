/*
 * Each read of Settings rereads settings.txt beside the application into a new container.
 */
using System;
using System.IO;

namespace AlvoLor.Core.Settings
{
    public static class SettingsManager
    {
        public static SettingsContainer Settings
        {
            get { return new SettingsContainer(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "settings.txt"))); }
        }
    }
}
