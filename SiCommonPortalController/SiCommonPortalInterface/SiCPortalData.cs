namespace SiCommonPortalInterface
{
    using System;

    /// <summary>
    /// The host's environment, handed to every client.
    /// </summary>
    public class SiCPortalEnvironmentData
    {
    }

    /// <summary>
    /// The DateTime service's answer.
    /// </summary>
    public class SiCPortalDateTimeData
    {
        public DateTime dateTimeUTC;
        public string portalClientID;
    }

    public class SiCPortalUserLoginData
    {
    }

    public class PortalClientUpdate
    {
    }
}
