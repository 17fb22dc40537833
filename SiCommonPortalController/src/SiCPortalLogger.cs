/*
 * Wraps one NLog logger named "SiCommonPortalController" in a process-wide singleton, Instance, so
 * controller code logs at fixed severities without looking up loggers itself. EnterCall and
 * LeaveCall write Trace entries prefixed "Enter: " and "Leave: ", so they only appear when the
 * NLog configuration lets Trace through.
 */
namespace SiCommonPortalController
{
    using System;
    using NLog;

    /// <summary>
    /// The controller's log, written through NLog under the logger name "SiCommonPortalController".
    /// </summary>
    internal class SiCPortalLogger
    {
        public static SiCPortalLogger Instance { get; } = new SiCPortalLogger();

        private readonly Logger logger = LogManager.GetLogger("SiCommonPortalController");

        public void Debug(string message)
        {
            logger.Debug(message);
        }

        public void Info(string message)
        {
            logger.Info(message);
        }

        public void Warn(string message)
        {
            logger.Warn(message);
        }

        public void Warn(string message, Exception ex)
        {
            // NLog takes the exception first and the message second, the reverse of this
            // overload's parameter order.
            logger.Warn(ex, message);
        }

        public void Error(string message)
        {
            logger.Error(message);
        }

        public void Error(Exception ex)
        {
            logger.Error(ex);
        }

        public void EnterCall(string message)
        {
            logger.Trace("Enter: " + message);
        }

        public void LeaveCall(string message)
        {
            logger.Trace("Leave: " + message);
        }
    }
}
