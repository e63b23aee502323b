/*
 * Keeps one report string per instance, with WinForms, NLog wrapper, JSON and WPF clipboard types
 * imported.
 */
using System.Windows.Forms;
using NLog;
using NLog.Targets.Wrappers;
using System.Web.Script.Serialization;
using System.Runtime.Serialization.Json;
using Clipboard = System.Windows.Clipboard;

class ReportSender
{
    private string reportText;
}
