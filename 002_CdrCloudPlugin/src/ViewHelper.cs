using NLog;

class ViewHelper
{
    /// <summary>
    /// One NLog logger for this class, named after the class.
    /// </summary>
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();
}
