/*
 * Holds one static NLog logger, shared by all code in this class.
 */
using NLog;

internal class ViewModelLog
{
    private static readonly Logger logger;
}
