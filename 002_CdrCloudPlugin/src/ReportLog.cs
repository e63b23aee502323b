/*
 * Gives this class one static NLog logger for its own report messages.
 */
using NLog;

internal class ReportLog
{
    private static readonly Logger logger;
}
