/*
 * Shares one thread-safe, process-wide cache that maps string keys to raw icon byte arrays, plus a
 * class logger.
 */
using System.Collections.Concurrent;

namespace CdrCloudPlugin
{
    public class FrmAddPluginIconHelper
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private static ConcurrentDictionary<string, byte[]> iconCache = new ConcurrentDictionary<string, byte[]>();
    }
}
