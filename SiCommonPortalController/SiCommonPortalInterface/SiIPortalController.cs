/*
 * Declares the calls the host makes on the controller: initialization with control data,
 * environment data and a GUI container, passing visibility and environment data on to clients, and
 * reporting case status changes.
 */
namespace SiCommonPortalInterface
{
    using System;

    /// <summary>
    /// What the host application calls on the portal controller.
    /// </summary>
    public interface SiIPortalController
    {
        /// <summary>
        /// Has the same parameter list as SiIPortalInterface.SendReceiveOrderMessage.
        /// </summary>
        event Action<SiEPortalReceiveOrderMessage, string, string, string> OnSendReceiveOrderMessageResponse;

        SiEPortalControlMessage Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, object guiContainer);

        void PassVisibilityToClient(SiEPortalVisibilityMode mode, SiEPortalClientType clientToInform);

        void PassEnvironmentDataToClient(SiCPortalEnvironmentData environmentData);

        void CaseStatusChanged(SiEPortalCaseStatus status);
    }
}
