/*
 * Gives this class one static NLog logger that all its members share.
 */
using NLog;

internal class ServiceLog
{
    private static readonly Logger logger;
}
