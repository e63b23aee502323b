/*
 * Declares download state for each instance: a CountdownEvent, which blocks waiters until its
 * count reaches zero, plus install and save-as path strings, alongside a static logger.
 */
using System.Collections.Concurrent;
using System.Threading;
using System.Windows;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 记录下载信息的线程
    /// </summary>
    public class DownloadThread
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private CountdownEvent countdownEvent;
        private string originInstallPath;

        private string saveAsPath;

    }
}
