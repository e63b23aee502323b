/*
 * Keeps a static logger and one shared plain Dictionary that maps string keys to plugin list row
 * models.
 */
using System.Collections.Generic;

namespace CdrCloudPlugin
{
    public class FrmAddPluginStatusHelper
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private static Dictionary<string, CdrCloudPluginListVo> statusCache = new Dictionary<string, CdrCloudPluginListVo>();
    }
}
