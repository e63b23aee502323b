/*
 * Declares DebugService with a single static NLog logger obtained for the class.
 */
using System.IO.Pipes;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
namespace CdrCloudPlugin
{
    public class DebugService
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

    }
}
