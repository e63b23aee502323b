/*
 * Declares a class whose only state is a static NLog logger named after it.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;

class CloudApiClient
{
    private static Logger logger = NLog.LogManager.GetCurrentClassLogger();
}
