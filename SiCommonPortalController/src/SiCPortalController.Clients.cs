/*
 * Converts the host's client mode into a client type, copies an update file over the plug-in
 * assembly, and wires a portal client's events to controller handlers. Errors a client reports are
 * written to SiCPortalLogger. When the controller's own handler is used, step menu items go on to
 * stepMenuClient.
 */
namespace SiCommonPortalController
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using SiCommonPortalInterface;

    public partial class SiCPortalController
    {
        /// <summary>
        /// The host's own step menu handler. While it is null, the controller installs its own,
        /// which hands the item to the step menu client.
        /// </summary>
        public Func<object, Task> OwnStepMenuItemFunction { get; set; }

        /// <summary>
        /// Maps by name, not by numeric value: DateTimeService becomes DateTime and NoGui becomes
        /// DesignAssist. A value outside the six members, such as a cast 6, throws.
        /// </summary>
        private static SiEPortalClientType ConvertClientModeToType(SiCPortalControlData.SiEPortalClientModus clientModus)
        {
            switch (clientModus)
            {
                case SiCPortalControlData.SiEPortalClientModus.WebPortal:
                    return SiEPortalClientType.WebPortal;
                case SiCPortalControlData.SiEPortalClientModus.OrderDownload:
                    return SiEPortalClientType.OrderDownload;
                case SiCPortalControlData.SiEPortalClientModus.ModelDownload:
                    return SiEPortalClientType.ModelDownload;
                case SiCPortalControlData.SiEPortalClientModus.InLabAppLink:
                    return SiEPortalClientType.InLabAppLink;
                case SiCPortalControlData.SiEPortalClientModus.DateTimeService:
                    return SiEPortalClientType.DateTime;
                case SiCPortalControlData.SiEPortalClientModus.NoGui:
                    return SiEPortalClientType.DesignAssist;
                default:
                    throw new ArgumentOutOfRangeException("clientModus");
            }
        }

        private static void InstallClientUpdate(string updateAssemblyPath, string baseAssemblyPath)
        {
            // With overwrite set to true, an existing base file is replaced.
            // SiCPortalAssemblyManager loads from bytes read into memory, so the loaded assembly
            // does not hold this file open.
            File.Copy(updateAssemblyPath, baseAssemblyPath, true);
        }

        /// <summary>
        /// Subscribes four of the client's five events, leaving SetDateTime unwired. Calling this
        /// twice for one client adds each handler twice.
        /// </summary>
        private void AddEventHandlers(SiIPortalInterface portalClient)
        {
            portalClient.SendReceiveOrderMessage += DoSendReceiveOrderMessage;
            portalClient.OpenCaseFile += OnOpenCaseFile;
            portalClient.Request3DModelVisibility += OnRequest3DModelVisibility;
            portalClient.LogError += OnLogError;
        }

        private void OnLogError(string message, Exception ex, string className, string source, int errorCode)
        {
            // Message and context go into one entry; any exception is logged as a second entry.
            SiCPortalLogger.Instance.Error(string.Format("{0} ({1}, {2}, code {3})", message, className, source, errorCode));
            if (ex != null)
            {
                SiCPortalLogger.Instance.Error(ex);
            }
        }

        private void OnVisibilityModeChanged(SiEPortalVisibilityMode mode, SiEPortalClientType clientType)
        {
            PassVisibilityToClient(mode, clientType);
        }

        private Task onOwnStepMenuItemFunctionAsync(object stepMenuItem)
        {
            // Throws NullReferenceException if stepMenuClient or its PortalClient is null when an
            // item arrives.
            return stepMenuClient.PortalClient.OwnStepMenuItemFunctionAsync(stepMenuItem);
        }
    }
}
