/*
 * A plain helper class with one static NLog logger named after the class and shared by all its
 * instances.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using Newtonsoft.Json;
using NLog;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;

namespace CdrCloudPlugin
{
    public class FrmEditGroupSaveHelper
    {
        static readonly Logger LOG = LogManager.GetCurrentClassLogger();
    }
}
