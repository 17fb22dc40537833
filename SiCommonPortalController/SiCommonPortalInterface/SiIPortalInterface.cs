namespace SiCommonPortalInterface
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// What a portal client in the plug-in assembly offers the controller. The events carry the
    /// client's requests back to the controller and, through it, to the host.
    /// </summary>
    public interface SiIPortalInterface
    {
        /// <summary>
        /// Answer of the DateTime service, raised after StartAsync.
        /// </summary>
        event Action<SiEPortalControlMessage, SiCPortalDateTimeData> SetDateTime;

        event Action<SiEPortalReceiveOrderMessage, string, string, string> SendReceiveOrderMessage;

        /// <summary>
        /// File name and order number of the case to open.
        /// </summary>
        event Action<string, string> OpenCaseFile;

        /// <summary>
        /// Current visibility of the restoration list and the file name of the restoration.
        /// </summary>
        event Action<SiEPortalVisibilityMode, string> Request3DModelVisibility;

        /// <summary>
        /// Message, exception, class name, source and error code.
        /// </summary>
        event Action<string, Exception, string, string, int> LogError;

        void Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData);

        void Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, Guid sessionId, object guiContainer);

        Task StartAsync(SiCPortalUserLoginData userLoginData, object clientOrder);

        void SetVisibilityMode(SiEPortalVisibilityMode mode);

        Task SetEnvironmentDataAsync(SiCPortalEnvironmentData environmentData);

        void CaseStatusChanged(SiEPortalCaseStatus status);

        Task OwnStepMenuItemFunctionAsync(object stepMenuItem);
    }
}
