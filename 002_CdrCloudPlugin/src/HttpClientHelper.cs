/*
 * Imports HTTP and X.509 certificate types; its only state is a class-named NLog logger.
 */
using NLog;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;

class HttpClientHelper
{
    private static Logger logger = NLog.LogManager.GetCurrentClassLogger();
}
