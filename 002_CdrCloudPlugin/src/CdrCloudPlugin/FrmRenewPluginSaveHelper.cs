/*
 * Helper class that holds only a class-level logger, named after the class by NLog.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Windows;

namespace CdrCloudPlugin
{
    public class FrmRenewPluginSaveHelper
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
    }
}
