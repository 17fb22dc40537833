namespace SiCommonPortalController
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Loads the portal client plug-in assembly from its folder. The file is read into memory, so
    /// it stays free to be deleted or replaced by an update while the assembly is in use.
    /// </summary>
    internal class SiCPortalAssemblyManager
    {
        public enum LoadAssemblyStates
        {
            Success,
            ErrorFileNotFound,
            ErrorUnknown
        }

        /// <summary>
        /// Full name of the plug-in class that implements SiIPortalInterface.
        /// </summary>
        public const string PortalManagerHubName = "Evvovik.PortalClient.PortalManagerHub";

        private readonly string assemblyPath;

        public Assembly UsedAssembly { get; set; }

        public SiCPortalAssemblyManager(string assemblyFolder, string assemblyName)
        {
            assemblyPath = Path.Combine(assemblyFolder, assemblyName);
        }

        public LoadAssemblyStates LoadAssembly()
        {
            if (UsedAssembly != null)
            {
                return LoadAssemblyStates.Success;
            }

            if (!File.Exists(assemblyPath))
            {
                return LoadAssemblyStates.ErrorFileNotFound;
            }

            try
            {
                UsedAssembly = Assembly.Load(File.ReadAllBytes(assemblyPath));
                return LoadAssemblyStates.Success;
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Error(ex);
                return LoadAssemblyStates.ErrorUnknown;
            }
        }

        public override string ToString()
        {
            return assemblyPath;
        }
    }
}
