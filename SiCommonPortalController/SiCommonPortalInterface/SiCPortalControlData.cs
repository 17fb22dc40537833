/*
 * Holds the client id, the product name and version, and the GUI settings the host passes when
 * starting a portal client.
 */
namespace SiCommonPortalInterface
{
    /// <summary>
    /// How the host wants a portal client to run.
    /// </summary>
    public class SiCPortalControlData
    {
        public enum SiEPortalClientModus
        {
            WebPortal,
            OrderDownload,
            ModelDownload,
            InLabAppLink,
            DateTimeService,
            /// <summary>
            /// ConvertClientModeToType turns this into SiEPortalClientType.DesignAssist, not into a
            /// type of the same name.
            /// </summary>
            NoGui
        }

        public struct SiSPortalComProductInfo
        {
            public string m_sProduct;
            public string m_sVersion;
        }

        public struct SiSPortalGuiConfigurationInfo
        {
            /// <summary>
            /// Converted to a SiEPortalClientType by ConvertClientModeToType.
            /// </summary>
            public SiEPortalClientModus m_ePortalClientModus;
            public string m_sDownloadFolderAssembly;
            public bool m_bUpdateForbidden;
        }

        public string m_sPortalClientId;
        public SiSPortalComProductInfo m_infoProduct;
        public SiSPortalGuiConfigurationInfo m_infoConfigGui;
    }
}
