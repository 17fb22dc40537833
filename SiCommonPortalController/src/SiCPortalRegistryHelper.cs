namespace SiCommonPortalController
{
    using Microsoft.Win32;

    /// <summary>
    /// Reads the portal settings below basePath, written with "/" between the key names.
    /// </summary>
    internal static class SiCPortalRegistryHelper
    {
        public enum SiERegistryScope
        {
            /// <summary>The machine hive.</summary>
            System,
            /// <summary>The current user's hive.</summary>
            User
        }

        public static string basePath;

        /// <summary>
        /// Returns the value below basePath + path, or defaultValue when the key or value is missing.
        /// </summary>
        public static string GetConfigString(SiERegistryScope scope, string path, string name, string defaultValue)
        {
            RegistryKey hive = scope == SiERegistryScope.System ? Registry.LocalMachine : Registry.CurrentUser;
            using (RegistryKey key = hive.OpenSubKey((basePath + path).Replace('/', '\\')))
            {
                object value = key?.GetValue(name);
                return value == null ? defaultValue : value.ToString();
            }
        }
    }
}
