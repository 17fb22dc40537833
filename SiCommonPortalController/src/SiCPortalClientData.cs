namespace SiCommonPortalController
{
    using SiCommonPortalInterface;

    /// <summary>
    /// One portal client the controller runs, with what it was started with.
    /// </summary>
    internal class SiCPortalClientData
    {
        public SiIPortalInterface PortalClient { get; set; }
        public SiEPortalClientType ClientType { get; set; }
        public string PortalClientId { get; set; }
        public SiCPortalControlData ControlData { get; set; }
        public SiCPortalEnvironmentData EnvironmentData { get; set; }
        public object GuiControl { get; set; }
        public bool IsInBackground { get; set; }
    }
}
