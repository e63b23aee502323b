/*
 * Holds one static NLog logger and one static default string shared by the whole class.
 */
using NLog;

internal class LoggedDefaults
{
    private static readonly Logger logger;
    /// <summary>
    /// Not readonly, so the one shared value can be reassigned.
    /// </summary>
    private static string defaultText;
}
