/*
 * Helper that caches byte arrays by string key in a static ConcurrentDictionary, which allows adds
 * and lookups from several threads without extra locking.
 */
using NLog;
using System.Collections.Concurrent;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    public class FrmRenewPluginIconHelper
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private static ConcurrentDictionary<string, byte[]> filePathToPngBytesCache = new ConcurrentDictionary<string, byte[]>();
    }
}
