// Stand-in for the portal client plug-in (Evvovik.PortalClient.dll), which the controller loads
// at run time. It does not talk to a portal: it keeps what the controller tells it, answers the
// DateTime service from this machine's UTC clock, and raises its requests to the controller when
// the host's view asks it to. Its view is the object itself: when the host's gui container is a
// list, Initialize adds the client to it, as the real client puts its view into the container.
namespace Evvovik.PortalClient
{
    using System;
    using System.Collections;
    using System.Threading.Tasks;
    using SiCommonPortalInterface;

    public class PortalManagerHub : SiIPortalInterface
    {
        public event Action<SiEPortalControlMessage, SiCPortalDateTimeData> SetDateTime;
        public event Action<SiEPortalReceiveOrderMessage, string, string, string> SendReceiveOrderMessage;
        public event Action<string, string> OpenCaseFile;
        public event Action<SiEPortalVisibilityMode, string> Request3DModelVisibility;
        public event Action<string, Exception, string, string, int> LogError;

        public int InitializeCount { get; private set; }
        public SiCPortalControlData ControlData { get; private set; }
        public SiCPortalEnvironmentData EnvironmentData { get; private set; }
        public SiEPortalVisibilityMode VisibilityMode { get; private set; }
        public SiEPortalCaseStatus CaseStatus { get; private set; }
        public object StepMenuItem { get; private set; }

        public void Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData)
        {
            InitializeCount++;
            ControlData = controlData;
            EnvironmentData = environmentData;
        }

        public void Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, Guid sessionId, object guiContainer)
        {
            Initialize(controlData, environmentData);
            (guiContainer as IList)?.Add(this);
        }

        public Task StartAsync(SiCPortalUserLoginData userLoginData, object clientOrder)
        {
            if (ControlData?.m_infoConfigGui.m_ePortalClientModus == SiCPortalControlData.SiEPortalClientModus.DateTimeService)
            {
                SetDateTime?.Invoke(SiEPortalControlMessage.OK, new SiCPortalDateTimeData { dateTimeUTC = DateTime.UtcNow });
            }
            return Task.FromResult(0);
        }

        public void SetVisibilityMode(SiEPortalVisibilityMode mode)
        {
            VisibilityMode = mode;
        }

        public Task SetEnvironmentDataAsync(SiCPortalEnvironmentData environmentData)
        {
            EnvironmentData = environmentData;
            return Task.FromResult(0);
        }

        public void CaseStatusChanged(SiEPortalCaseStatus status)
        {
            CaseStatus = status;
        }

        public Task OwnStepMenuItemFunctionAsync(object stepMenuItem)
        {
            StepMenuItem = stepMenuItem;
            return Task.FromResult(0);
        }

        /// <summary>The user picked a case to open in the client's view.</summary>
        public void AskToOpenCaseFile(string fileName, string orderNumber)
        {
            OpenCaseFile?.Invoke(fileName, orderNumber);
        }

        /// <summary>The user toggled the 3D preview in the client's view.</summary>
        public void AskToToggle3DModel(string fileNameRestoration)
        {
            Request3DModelVisibility?.Invoke(VisibilityMode, fileNameRestoration);
        }
    }
}
