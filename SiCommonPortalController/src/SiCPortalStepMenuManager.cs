namespace SiCommonPortalController
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// The host's step menu calls DoOwnStepMenuItemFunction with the chosen item; the controller
    /// installs it so that the item reaches the step menu client.
    /// </summary>
    public static class SiCPortalStepMenuManager
    {
        public static Func<object, Task> DoOwnStepMenuItemFunction { get; set; }
    }
}
