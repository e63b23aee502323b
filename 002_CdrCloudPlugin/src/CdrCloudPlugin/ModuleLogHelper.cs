/*
 * Declares ModuleLogHelper, which holds only a static NLog logger for the class.
 */
using System.IO.Compression;
using System.Security.Cryptography;


namespace CdrCloudPlugin
{
    public class ModuleLogHelper
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

    }
}
