namespace ClientApps.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Microsoft.Win32;
    using NLog;
    using NLog.Targets;
    using SiCommonPortalController;
    using SiCommonPortalInterface;
    using Xunit;

    /// <summary>
    /// Drives the controller as the host does, with the portal client stand-in in ConnectPortal/.
    /// The tests share that folder, so they run one after another in this class.
    /// </summary>
    public class PortalControllerTests
    {
        /// <summary>
        /// ControlData points m_sDownloadFolderAssembly here, and the update tests create their Rev
        /// subfolders in it.
        /// </summary>
        private static readonly string PluginFolder = Path.Combine(Path.GetDirectoryName(typeof(SiCPortalController).Assembly.Location), "ConnectPortal");
        private static readonly string PluginPath = Path.Combine(PluginFolder, "Evvovik.PortalClient.dll");
        /// <summary>
        /// Both paths end in "/", the form basePath is compared with; GetConfigString appends a
        /// subpath and turns each "/" into "\\".
        /// </summary>
        private const string CerecPath = "Software/EVVOVIK Dental Systems/CADCAM/Cerec Connect/Settings/";
        private const string InLabPath = "Software/EVVOVIK Dental Systems/CADCAM/InLab/Settings/";

        private static readonly SiCPortalControlData.SiSPortalComProductInfo ProductInfo =
            new SiCPortalControlData.SiSPortalComProductInfo { m_sProduct = "inLab", m_sVersion = "1.0" };

        private static SiCPortalControlData ControlData(SiCPortalControlData.SiEPortalClientModus mode)
        {
            // The client id is the mode's name plus "-1", e.g. "InLabAppLink-1", which
            // ClientRequestsReachTheHost expects in every message.
            var controlData = new SiCPortalControlData { m_sPortalClientId = mode + "-1", m_infoProduct = ProductInfo };
            controlData.m_infoConfigGui.m_ePortalClientModus = mode;
            controlData.m_infoConfigGui.m_sDownloadFolderAssembly = PluginFolder;
            return controlData;
        }

        /// <summary>
        /// Initializes an InLabAppLink client and returns it, taken from the gui container.
        /// </summary>
        private static dynamic StartInLabClient(SiCPortalController controller)
        {
            var guiContainer = new List<object>();
            Assert.Equal(SiEPortalControlMessage.OK, controller.Initialize(ControlData(SiCPortalControlData.SiEPortalClientModus.InLabAppLink), new SiCPortalEnvironmentData(), guiContainer));
            // Single also asserts that Initialize put exactly one view into the container.
            return guiContainer.Single();
        }

        /// <summary>
        /// Runs the action and puts the plug-in back as it was.
        /// </summary>
        private static void WithPluginRestored(Action action)
        {
            // The bytes are read before the action so a test that overwrites or deletes the
            // plug-in puts it back even when an assertion fails.
            byte[] plugin = File.ReadAllBytes(PluginPath);
            try
            {
                action();
            }
            finally
            {
                File.WriteAllBytes(PluginPath, plugin);
            }
        }

        private static string MakeUpdate(string name, string content)
        {
            // CreateDirectory returns the existing folder if it is already there; the "plug-in"
            // written into it is plain text, compared only by content.
            string folder = Directory.CreateDirectory(Path.Combine(PluginFolder, name)).FullName;
            File.WriteAllText(Path.Combine(folder, "Evvovik.PortalClient.dll"), content);
            return folder;
        }

        [Fact]
        public void StartInstallsTheNewestUpdateAndDeletesTheOlderOnes()
        {
            WithPluginRestored(() =>
            {
                string older = MakeUpdate("Rev1", "older");
                // The pause makes Rev2 the later of the two folders; the constructor copies its
                // file over the plug-in and removes both folders.
                Thread.Sleep(50);
                string newest = MakeUpdate("Rev2", "newest");
                new SiCPortalController(ProductInfo);
                Assert.Equal("newest", File.ReadAllText(PluginPath));
                Assert.False(Directory.Exists(older));
                Assert.False(Directory.Exists(newest));
            });
        }

        [Fact]
        public void UserLogKeepsTheUpdateUninstalled()
        {
            // Not wrapped in WithPluginRestored, because the plug-in must come out byte for byte
            // unchanged.
            string update = MakeUpdate("Rev3", "update");
            try
            {
                // An empty user.log is enough to keep the constructor from installing this update
                // or deleting its folder.
                File.WriteAllText(Path.Combine(update, "user.log"), "");
                byte[] plugin = File.ReadAllBytes(PluginPath);
                new SiCPortalController(ProductInfo);
                Assert.Equal(plugin, File.ReadAllBytes(PluginPath));
                Assert.True(Directory.Exists(update));
            }
            finally
            {
                Directory.Delete(update, true);
            }
        }

        [Fact]
        public void StartTakesTheCerecPathOnlyWhenItHasAWebServiceUrl()
        {
            // The key is Settings\ConnectPortal below the Cerec path, written with backslashes as
            // the registry API expects.
            string key = (CerecPath + "ConnectPortal").Replace('/', '\\');
            try
            {
                // Writing below HKEY_LOCAL_MACHINE\Software normally needs elevated rights; with a
                // WebServiceURL value here the constructor picks the Cerec base path.
                Registry.LocalMachine.CreateSubKey(key).SetValue("WebServiceURL", "http://localhost/portal");
                new SiCPortalController(ProductInfo);
                Assert.Equal(CerecPath, SiCPortalRegistryHelper.basePath);
            }
            finally
            {
                // Only the ConnectPortal subkey tree is removed; false means no exception if it is
                // already gone.
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
            // With the value gone, the next construction falls back to the InLab path, so the
            // static basePath is set again each time.
            new SiCPortalController(ProductInfo);
            Assert.Equal(InLabPath, SiCPortalRegistryHelper.basePath);
        }

        [Fact]
        public void StartAsksTheDateTimeService()
        {
            var memory = new MemoryTarget();
            // Replaces the global NLog configuration with one in-memory target and no level
            // filter, so every entry is kept as a rendered line.
            LogManager.Setup().LoadConfiguration(builder => builder.ForLogger().WriteTo(memory));
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            new SiCPortalController(ProductInfo);
            // The answer arrives asynchronously, so the test polls up to 100 times 50 ms, about
            // five seconds, before asserting.
            for (int i = 0; i < 100 && !memory.Logs.Any(l => l.Contains("DateTime service client started at")); i++)
            {
                Thread.Sleep(50);
            }
            Assert.Contains(memory.Logs, l => l.Contains("DateTime service client started at"));
        }

        [Fact]
        public void ClientIsInitializedOnceAndReused()
        {
            var controller = new SiCPortalController(ProductInfo);
            dynamic client = StartInLabClient(controller);
            var guiContainer = new List<object>();
            // A second Initialize with the same client id answers OK but adds nothing to the new
            // container.
            Assert.Equal(SiEPortalControlMessage.OK, controller.Initialize(ControlData(SiCPortalControlData.SiEPortalClientModus.InLabAppLink), new SiCPortalEnvironmentData(), guiContainer));
            Assert.Empty(guiContainer);
            // InitializeCount is the stub's counter; 1 means the existing client was reused and
            // not initialized again.
            Assert.Equal(1, client.InitializeCount);
        }

        [Fact]
        public void NoGuiInitializeSetsTheCaseStatusDesigning()
        {
            var controller = new SiCPortalController(ProductInfo);
            dynamic client = StartInLabClient(controller);
            // NoGui with a null container still answers OK and sets the case status on the client
            // started above.
            Assert.Equal(SiEPortalControlMessage.OK, controller.Initialize(ControlData(SiCPortalControlData.SiEPortalClientModus.NoGui), new SiCPortalEnvironmentData(), null));
            Assert.Equal(SiEPortalCaseStatus.Designing, client.CaseStatus);
        }

        [Fact]
        public void FailedLoadDeletesThePluginAndTriesOnceMore()
        {
            WithPluginRestored(() =>
            {
                // Text instead of an assembly makes loading fail; the controller deletes the file
                // and, with nothing left to load, the retry also fails.
                File.WriteAllText(PluginPath, "not an assembly");
                var controller = new SiCPortalController(ProductInfo);
                var result = controller.Initialize(ControlData(SiCPortalControlData.SiEPortalClientModus.InLabAppLink), new SiCPortalEnvironmentData(), null);
                Assert.Equal(SiEPortalControlMessage.PortalClientNotInstulized, result);
                Assert.False(File.Exists(PluginPath));
            });
        }

        [Fact]
        public void RetryDropsTheClientWhoseInitializeFailed()
        {
            WithPluginRestored(() =>
            {
                var guiContainer = new ObservableCollection<object>();
                NotifyCollectionChangedEventHandler failOnce = null;
                // The handler removes itself and throws once: ObservableCollection has already
                // inserted the client when CollectionChanged runs, so the failed client stays in
                // the container.
                failOnce = (sender, e) => { guiContainer.CollectionChanged -= failOnce; throw new InvalidOperationException(); };
                guiContainer.CollectionChanged += failOnce;
                var controller = new SiCPortalController(ProductInfo);
                var result = controller.Initialize(ControlData(SiCPortalControlData.SiEPortalClientModus.InLabAppLink), new SiCPortalEnvironmentData(), guiContainer);
                Assert.Equal(SiEPortalControlMessage.PortalClientNotInstulized, result);
                controller.PassVisibilityToClient(SiEPortalVisibilityMode.RestorationListMinimized, SiEPortalClientType.InLabAppLink);
                // The container holds only that failed client; the visibility call must not reach
                // it, because the controller dropped it.
                Assert.NotEqual(SiEPortalVisibilityMode.RestorationListMinimized, ((dynamic)guiContainer.Single()).VisibilityMode);
            });
        }

        [Fact]
        public void HostCallsReachTheClient()
        {
            var controller = new SiCPortalController(ProductInfo);
            dynamic client = StartInLabClient(controller);
            var environmentData = new SiCPortalEnvironmentData();
            controller.PassVisibilityToClient(SiEPortalVisibilityMode.RestorationListMinimized, SiEPortalClientType.InLabAppLink);
            controller.PassEnvironmentDataToClient(environmentData);
            controller.CaseStatusChanged(SiEPortalCaseStatus.Designing);
            Assert.Equal(SiEPortalVisibilityMode.RestorationListMinimized, client.VisibilityMode);
            Assert.Same(environmentData, client.EnvironmentData);
            Assert.Equal(SiEPortalCaseStatus.Designing, client.CaseStatus);
        }

        [Fact]
        public void ClientRequestsReachTheHost()
        {
            var controller = new SiCPortalController(ProductInfo);
            dynamic client = StartInLabClient(controller);
            var messages = new List<string>();
            controller.OnSendReceiveOrderMessageResponse += (message, clientId, fileName, orderNumber) => messages.Add($"{message} {clientId} {fileName} {orderNumber}");

            client.AskToOpenCaseFile("case.dcm", "4711");
            // Opening a case maximizes the restoration list; each toggle then flips between
            // minimized and maximized.
            Assert.Equal(SiEPortalVisibilityMode.RestorationListMaximized, client.VisibilityMode);
            client.AskToToggle3DModel("crown.stl");
            Assert.Equal(SiEPortalVisibilityMode.RestorationListMinimized, client.VisibilityMode);
            client.AskToToggle3DModel("crown.stl");
            Assert.Equal(SiEPortalVisibilityMode.RestorationListMaximized, client.VisibilityMode);
            // Closing the preview sends an empty file name and order number, hence the double
            // space; opening it sends the file name and an empty order number.
            Assert.Equal(new[] { "OpenCaseFile InLabAppLink-1 case.dcm 4711", "Close3DModelPreview InLabAppLink-1  ", "Preview3DModel InLabAppLink-1 crown.stl " }, messages);

            controller.PassVisibilityToClient(SiEPortalVisibilityMode.Hidden, SiEPortalClientType.InLabAppLink);
            // Hidden is not a mode the toggle accepts: the controller's handler throws
            // ArgumentOutOfRangeException, and it surfaces through the client's event call.
            Assert.Throws<ArgumentOutOfRangeException>(() => { client.AskToToggle3DModel("crown.stl"); });
        }

        [Fact]
        public async System.Threading.Tasks.Task StepMenuItemReachesTheStepMenuClient()
        {
            dynamic client = StartInLabClient(new SiCPortalController(ProductInfo));
            // The delegate is static and shared; awaiting it makes sure the client has stored the
            // item before the assert.
            await SiCPortalStepMenuManager.DoOwnStepMenuItemFunction("Design");
            Assert.Equal("Design", client.StepMenuItem);
        }
    }
}
