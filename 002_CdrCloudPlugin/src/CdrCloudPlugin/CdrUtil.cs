/*
 * Declares CdrUtil with a static NLog logger obtained for the class and a static string-to-string
 * dictionary, valueCache, that starts null.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices.ComTypes;
using System.ServiceProcess;
using Newtonsoft.Json;

namespace CdrCloudPlugin
{
    /// <summary>
    /// CDR接口
    /// </summary>
    public class CdrUtil
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private static Dictionary<string, string> valueCache;
    }
}
