/*
 * Declares a class whose only state is a static NLog logger named after it, alongside NLog target
 * and WPF imports.
 */
using System.Security;
using System.Windows;
using NLog;
using NLog.Fluent;
using NLog.Targets;
using AllaVel.CdrCloudPlugin.Sdk;
using System.Windows.Controls;

class LoggingSetup
{
    private static Logger logger = LogManager.GetCurrentClassLogger();
}
