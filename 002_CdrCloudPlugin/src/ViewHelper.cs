/// <summary>
/// Declares only a static NLog logger and has no other members.
/// </summary>
internal class ViewHelper
{
    private static readonly NLog.Logger logger;
}
