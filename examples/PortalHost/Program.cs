/*
 * Plays the host application's side of the portal controller as a console demo. It creates the
 * controller, which starts its own work, then initializes an InLabAppLink client through a list
 * container and pulls the client back out as dynamic. It drives each host call and each client
 * request in turn, printing the client's state afterwards. Any later step fails if the first
 * Initialize did not put a client into the container.
 */
namespace PortalHost
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using NLog;
    using SiCommonPortalController;
    using SiCommonPortalInterface;

    /// <summary>
    /// Does the host application's part: creates the controller, initializes an InLab client and
    /// talks to it, printing each answer and the controller's log.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // Only Info and above reach the console, prefixed "  log:", so the controller's Trace
            // entries from EnterCall and LeaveCall, and its Debug entries, are dropped.
            LogManager.Setup().LoadConfiguration(builder => builder.ForLogger().FilterMinLevel(LogLevel.Info).WriteToConsole("  log: ${level} ${message}"));
            // A console thread starts with no SynchronizationContext.Current, so a default one is
            // set before the controller is constructed.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());

            Console.WriteLine("Start: the controller applies updates and asks the DateTime service");
            var productInfo = new SiCPortalControlData.SiSPortalComProductInfo { m_sProduct = "inLab", m_sVersion = "1.0" };
            SiIPortalController controller = new SiCPortalController(productInfo);
            // The pause gives the work the constructor starts, which the tests show finishes
            // asynchronously, time to log before the next output.
            Thread.Sleep(500);

            controller.OnSendReceiveOrderMessageResponse += (message, clientId, fileName, orderNumber) =>
                Console.WriteLine($"  host received {message} from {clientId}: file '{fileName}', order '{orderNumber}'");

            Console.WriteLine("Initialize an InLabAppLink client");
            var controlData = new SiCPortalControlData { m_sPortalClientId = "inlab-1" };
            controlData.m_infoProduct = productInfo;
            controlData.m_infoConfigGui.m_ePortalClientModus = SiCPortalControlData.SiEPortalClientModus.InLabAppLink;
            controlData.m_infoConfigGui.m_sDownloadFolderAssembly = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConnectPortal");
            var guiContainer = new List<object>();
            Console.WriteLine($"  answer: {controller.Initialize(controlData, new SiCPortalEnvironmentData(), guiContainer)}");
            // The stub client adds itself to a list container during Initialize, so the first
            // element is the client; dynamic reaches stub-only members such as InitializeCount.
            dynamic client = guiContainer[0];
            // A second Initialize with the same client id still answers, but the tests show it
            // adds nothing to the container and leaves InitializeCount at 1.
            Console.WriteLine($"  client initialized {client.InitializeCount} time(s); again: {controller.Initialize(controlData, new SiCPortalEnvironmentData(), guiContainer)}, initialized {client.InitializeCount} time(s)");

            Console.WriteLine("Initialize in NoGui mode sets the case status Designing");
            var noGuiData = new SiCPortalControlData { m_sPortalClientId = "designassist-1" };
            noGuiData.m_infoConfigGui.m_ePortalClientModus = SiCPortalControlData.SiEPortalClientModus.NoGui;
            // NoGui passes no container; the existing InLab client's case status becomes
            // Designing.
            Console.WriteLine($"  answer: {controller.Initialize(noGuiData, new SiCPortalEnvironmentData(), null)}; client case status: {client.CaseStatus}");

            Console.WriteLine("PassVisibilityToClient");
            controller.PassVisibilityToClient(SiEPortalVisibilityMode.RestorationListMinimized, SiEPortalClientType.InLabAppLink);
            Console.WriteLine($"  client shows {client.VisibilityMode}");

            Console.WriteLine("PassEnvironmentDataToClient");
            var environmentData = new SiCPortalEnvironmentData();
            controller.PassEnvironmentDataToClient(environmentData);
            Console.WriteLine($"  client holds the new environment data: {ReferenceEquals(client.EnvironmentData, environmentData)}");

            Console.WriteLine("CaseStatusChanged");
            controller.CaseStatusChanged(SiEPortalCaseStatus.ShowOptions);
            Console.WriteLine($"  client case status: {client.CaseStatus}");

            Console.WriteLine("The client asks to open a case file and toggles the 3D preview twice");
            // Opening a case maximizes the restoration list; each toggle then flips between
            // minimized and maximized, and the host handler prints every request.
            client.AskToOpenCaseFile("case.dcm", "4711");
            Console.WriteLine($"  client shows {client.VisibilityMode}");
            client.AskToToggle3DModel("crown.stl");
            Console.WriteLine($"  client shows {client.VisibilityMode}");
            client.AskToToggle3DModel("crown.stl");
            Console.WriteLine($"  client shows {client.VisibilityMode}");

            Console.WriteLine("The step menu item reaches the step menu client");
            // The delegate is null until the controller installs it; Wait blocks until the item
            // has been handed to the client.
            SiCPortalStepMenuManager.DoOwnStepMenuItemFunction("Design").Wait();
            Console.WriteLine($"  client received step menu item '{client.StepMenuItem}'");

        }
    }
}
