/*
 * Enumerations used between host, controller and portal clients for result codes, client kinds,
 * case state, visibility and order messages.
 */
namespace SiCommonPortalInterface
{
    public enum SiEPortalControlMessage
    {
        OK,
        PortalClientNotInstulized,
        PortalClientNull,
        ErrorVersionNumberNotMatch
    }

    /// <summary>
    /// Two names differ from SiEPortalClientModus, DateTime and DesignAssist.
    /// ConvertClientModeToType maps the enums by a switch, so reordering either enum leaves the
    /// mapping intact.
    /// </summary>
    public enum SiEPortalClientType
    {
        WebPortal,
        OrderDownload,
        ModelDownload,
        InLabAppLink,
        DateTime,
        DesignAssist
    }

    public enum SiEPortalCaseStatus
    {
        ShowOptions,
        Designing
    }

    public enum SiEPortalVisibilityMode
    {
        Hidden,
        RestorationListMaximized,
        RestorationListMinimized
    }

    public enum SiEPortalReceiveOrderMessage
    {
        OpenCaseFile,
        Preview3DModel,
        Close3DModelPreview
    }

    public enum SiEPortalOrderStatus
    {
    }

    public enum SiEPortal3DModelStatus
    {
    }
}
