/*
 * Holds the gateway service's class-level logger and a static array of stop commands that every
 * instance shares.
 */
using System.Net.Http;
using System.ServiceProcess;
using Newtonsoft.Json;
using NLog;

namespace CdrCloudPlugin
{
    public class GatewayService
    {

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private static string[] stopCommands;
    }
}
