/*
 * Declares a single static NLog logger owned by this class alone.
 */
using NLog;

internal class ServiceModelLog
{
    private static readonly Logger logger;
}
