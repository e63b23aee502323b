/*
 * Logging utility with a class logger and one static readonly IdWorker shared by all callers.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using NLog.Config;

namespace CdrCloudPlugin
{
    public class LogUtil
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private static readonly IdWorker idWorkerGenerateEvenLong;
    }
}
