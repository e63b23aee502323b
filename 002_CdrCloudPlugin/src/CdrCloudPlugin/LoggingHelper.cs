/*
 * Declares LoggingHelper's static logger, a lock object and a lastUnlockPwd string that starts
 * null.
 */
namespace CdrCloudPlugin
{
    public class LoggingHelper
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private static readonly object lockUnlockPwd = new object();
        private static string lastUnlockPwd;

    }
}
