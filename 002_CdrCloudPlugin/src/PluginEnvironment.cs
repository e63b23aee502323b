/*
 * Internal class with a class-named logger and three static strings that start empty rather than
 * null, so reading them before assignment yields an empty string.
 */
using NLog;
using Corel.Interop.VGCore;
using System.Windows;
using System.Web.Script.Serialization;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Net.Http;

internal class PluginEnvironment
{
    private static Logger logger = NLog.LogManager.GetCurrentClassLogger();
    private static string loggingPrefix = "";
    private static string savedValue = "";
    private static string lastResult = "";
}
