/*
 * Holds one static NLog logger, shared by every instance of this class.
 */
using NLog;

internal class ViewLog
{
    private static readonly Logger logger;
}
